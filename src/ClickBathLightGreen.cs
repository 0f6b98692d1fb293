/*
 * Clicking the green bulb gives a fixed two-line description and an exit, built in Start, passed
 * to GameManager and run as a coroutine here.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class ClickBathLightGreen : MonoBehaviour,IPointerClickHandler
{
    private Event_tag[] events;
    private void Start()
    {
        events = new Event_tag[3];
        events[0].type = EVENT_TYPE.DRAW_TEXT;
        events[0].msg = "電球がぼんやりと緑色の光を放っている。";

        events[1].type = EVENT_TYPE.DRAW_TEXT;
        events[1].msg = "「緑色は目にいいらしいけど……電球には合わないね」";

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
