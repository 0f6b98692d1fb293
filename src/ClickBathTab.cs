/*
 * Clicking the bathtub gives one line of text followed by an exit, passed to GameManager and run
 * as a coroutine on this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBathTab : MonoBehaviour,IPointerClickHandler
{
    private Event_tag[] events;
    private void Start()
    {
        events = new Event_tag[2];
        events[0].type = EVENT_TYPE.DRAW_TEXT;
        events[0].msg = "「大きい浴槽だなあ……」";

        events[1].type = EVENT_TYPE.EVENT_EXIT;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // Skipped while GameManager's isPointer is false.
        if (!GameManager.Instance.isPointer)
        {
            return;
        }
        Debug.Log("部屋全体のクリック");
        GameManager.Instance.SetEventData(events);
        StartCoroutine(GameManager.Instance.Excute());
    }
}
