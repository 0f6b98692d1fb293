/*
 * Shows two text lines about a speaker on click, through a DRAW_TEXT, DRAW_TEXT, EVENT_EXIT list
 * run by the game manager's Excute coroutine. ClickPcSpeakerL uses the same text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcSpeakerR : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    // Start is called before the first frame update
    void Start()
    {
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "スピーカーだ。";
        this.events[1].type = EVENT_TYPE.DRAW_TEXT;
        this.events[1].msg = "「特に変わったところはないね」";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // There is no reaction while isPointer is false.
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);
        StartCoroutine(GameManager.Instance.Excute());
    }


}
