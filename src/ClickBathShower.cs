/*
 * On a click, passes a short text script built in Start to GameManager and runs it as a coroutine
 * on this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBathShower : MonoBehaviour,IPointerClickHandler
{
    private Event_tag[] events;
    private void Start()
    {
        events = new Event_tag[3];
        events[0].type = EVENT_TYPE.DRAW_TEXT;
        events[0].msg = "「シャワーヘッドだ」";

        events[2].type = EVENT_TYPE.EVENT_EXIT;

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Dropped while GameManager's isPointer is false.
        if (!GameManager.Instance.isPointer)
        {
            return;
        }
        Debug.Log("部屋全体のクリック");
        GameManager.Instance.SetEventData(events);
        StartCoroutine(GameManager.Instance.Excute());
    }
}
