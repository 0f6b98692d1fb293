/*
 * Clicking the blue bulb gives a fixed two-line description and an exit, handed to GameManager and
 * run as a coroutine on this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBathLightBlue : MonoBehaviour,IPointerClickHandler
{
    private Event_tag[] events;
    private void Start()
    {
        events = new Event_tag[3];
        events[0].type = EVENT_TYPE.DRAW_TEXT;
        events[0].msg = "電球が淡い青色を放っている。";

        events[1].type = EVENT_TYPE.DRAW_TEXT;
        events[1].msg = "「青色だと余計に薄暗く感じるなあ」";

        events[2].type = EVENT_TYPE.EVENT_EXIT;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // Does nothing while GameManager's isPointer is false.
        if (!GameManager.Instance.isPointer)
        {
            return;
        }
        Debug.Log("部屋全体のクリック");
        GameManager.Instance.SetEventData(events);
        StartCoroutine(GameManager.Instance.Excute());
    }
}
