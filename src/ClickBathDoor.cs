/*
 * On a click, hands GameManager a fixed script of two text lines and an exit, built once in Start,
 * and runs it as a coroutine on this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBathDoor : MonoBehaviour,IPointerClickHandler
{

    private Event_tag[] events;
    private void Start()
    {
        events=new Event_tag[3];
        events[0].type = EVENT_TYPE.DRAW_TEXT;
        events[0].msg = "寝室に続く扉だ。";

        events[1].type = EVENT_TYPE.DRAW_TEXT;
        events[1].msg = "「ここから入ってきた」";

        events[2].type = EVENT_TYPE.EVENT_EXIT;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are dropped while GameManager's isPointer is false.
        if (!GameManager.Instance.isPointer)
        {
            return;
        }
        Debug.Log("部屋全体のクリック");
        GameManager.Instance.SetEventData(events);
        StartCoroutine(GameManager.Instance.Excute());
    }
}
