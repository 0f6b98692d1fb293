/*
 * Shows two text lines about the chair on click. It uses a fixed three-entry list of DRAW_TEXT,
 * DRAW_TEXT and EVENT_EXIT that the game manager's Excute coroutine steps through.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcChair : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {        
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "座り心地のよさそうな椅子だ。";
        this.events[1].type = EVENT_TYPE.DRAW_TEXT;
        this.events[1].msg = "「……ずっと座ってても疲れなそうだ」";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are dropped while GameManager.Instance.isPointer is false.
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);
        StartCoroutine(GameManager.Instance.Excute());
    }

}
