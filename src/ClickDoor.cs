/*
 * Shows two lines of text about the door when this object is clicked. The event list is built once
 * in Start and is replayed through GameManager on every click while isPointer is true.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickDoor : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {
        events = new Event_tag[3];

        events[0].type = EVENT_TYPE.DRAW_TEXT;
        events[0].msg = "頑丈そうな扉だ。";

        events[1].type = EVENT_TYPE.DRAW_TEXT;
        events[1].msg = "「……扉を壊して外には出れなそうだ」";

        events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameManager.Instance.isPointer)
        {
            return;
        }

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(events);

        StartCoroutine(GameManager.Instance.Excute());
    }
}
