/*
 * Room-wide click handler: logs the event's selected object, then shows a single line of text and
 * exits, using the same guarded hand-off to GameManager as the other click scripts.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickRoom : MonoBehaviour, IPointerClickHandler
{
    private Event_tag[] events;
    private void Start()
    {
        events = new Event_tag[2];
        events[0].type = EVENT_TYPE.DRAW_TEXT;
        events[0].msg = "特に気になる点はない";

        events[1].type = EVENT_TYPE.EVENT_EXIT;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // No logging or event runs while GameManager's isPointer is false.
        if (!GameManager.Instance.isPointer)
        {
            return;
        }
        Debug.Log("選択されたオブジェクト" + eventData.selectedObject);
        Debug.Log("部屋全体のクリック");
        GameManager.Instance.SetEventData(events);
        StartCoroutine(GameManager.Instance.Excute());

    }
}
