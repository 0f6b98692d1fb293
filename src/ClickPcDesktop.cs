/*
 * Answers a click on the PC body with two text lines and an exit. The list is handed to the game
 * manager and run by the Excute coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcDesktop : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {        
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "「……あれ？　点かないぞ」";
        this.events[1].type = EVENT_TYPE.DRAW_TEXT;
        this.events[1].msg = "「……電源ケーブルが刺さってないからか」";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);
        // The sequence runs on this component, so deactivating its GameObject mid-run stops it.
        StartCoroutine(GameManager.Instance.Excute());
    }

}
