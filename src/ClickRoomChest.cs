/*
 * Runs a chest sequence on click: text, SHOW_IMAGE, more text, HIDE_IMAGE, GAIN_ITEM and exit. The
 * entries are set field by field rather than with the SetEvent helpers. Nothing in the list is
 * conditional, so every click runs all six steps, GAIN_ITEM included.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickRoomChest : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {        
        this.events = new Event_tag[6];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "タンスだ。";
        // Any param field not set here keeps its default value.
        this.events[0].param1 = 0;

        this.events[1].type = EVENT_TYPE.SHOW_IMAGE;
        this.events[1].param1 = 0;
        this.events[1].param2 = 60;

        this.events[2].type = EVENT_TYPE.DRAW_TEXT;
        this.events[2].msg = "引き出しの中に何か入ってないかな？";

        this.events[3].type = EVENT_TYPE.HIDE_IMAGE;
        this.events[3].param2 = 30;

        this.events[4].type = EVENT_TYPE.GAIN_ITEM;
        this.events[4].param1 = 5;
        
        this.events[5].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("ベッドルームのタンスがクリックされました");

        GameManager.Instance.SetEventData(this.events);
        StartCoroutine(GameManager.Instance.Excute());
    }


}
