/*
 * Shows three lines of text about the locked doorknob on each click while isPointer is true. The
 * list is built once in Start, handed to GameManager, and run as a coroutine started on this
 * component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickDoorknob : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {
        events = new Event_tag[4];

        events[0].type = EVENT_TYPE.DRAW_TEXT;
        events[0].msg = "ドアノブにはしっかりと鍵がかかっている。";

        events[1].type = EVENT_TYPE.DRAW_TEXT;
        events[1].msg = "「……まあ、当然そうだよね」";

        events[2].type = EVENT_TYPE.DRAW_TEXT;
        events[2].msg = "「鍵を開けるには、暗証番号を入れなきゃいけないんだろう」";

        events[3].type = EVENT_TYPE.EVENT_EXIT;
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
