/*
 * Shows one line about the standing light when clicked. The two-entry list built in Start,
 * DRAW_TEXT and EVENT_EXIT, is handed to the game manager and run by Excute.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcLight : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    // Start is called before the first frame update
    void Start()
    {
        this.events = new Event_tag[2];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "大きいスタンドライトだ。";
        this.events[1].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored while pointer input is off.
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);
        StartCoroutine(GameManager.Instance.Excute());
    }

}
