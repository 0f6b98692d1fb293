/*
 * Answers a click on the PC display with a fixed pair of text lines and an exit. The list is
 * passed to the game manager and stepped through by Excute.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcDisplay : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {        
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "パソコンディスプレイだ。";
        this.events[1].type = EVENT_TYPE.DRAW_TEXT;
        this.events[1].msg = "「パソコンの電源が入ってないみたいだ」";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // There is no reaction while the manager reports pointer input as off.
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);
        StartCoroutine(GameManager.Instance.Excute());
    }

}
