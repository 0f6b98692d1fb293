/*
 * Shows two text lines about the TV desk on click. It uses a DRAW_TEXT, DRAW_TEXT, EVENT_EXIT list
 * that the game manager runs in Excute.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickTvDrawer : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {        
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "しっかりしたテレビデスクだ。";
        this.events[1].type = EVENT_TYPE.DRAW_TEXT;
        this.events[1].msg = "「きれいに掃除されてる。埃一つない」";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);
        // The sequence stops early if this GameObject is deactivated mid-run.
        StartCoroutine(GameManager.Instance.Excute());
    }
}
