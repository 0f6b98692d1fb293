/*
 * Shows two text lines about the carpet on click. Start builds the list once as DRAW_TEXT,
 * DRAW_TEXT, EVENT_EXIT, and the game manager's Excute coroutine runs it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickMat : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "触り心地のいいカーペットだ。";
        this.events[1].type = EVENT_TYPE.DRAW_TEXT;
        this.events[1].msg = "「結構高そうだなあ……」";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);
        // The coroutine is started on this component, so it stops if this GameObject is
        // deactivated or destroyed mid-event.
        StartCoroutine(GameManager.Instance.Excute());        
    }
}
