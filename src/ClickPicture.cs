/*
 * Shows two lines about the picture on click. The list is built once in Start and run by the
 * Excute coroutine after SetEventData hands it over.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPicture : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {        
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "男性がおいしそうにジュースを飲んでいる絵だ。";
        this.events[1].type = EVENT_TYPE.DRAW_TEXT;
        this.events[1].msg = "……喉が渇いてくるから見ないでおこう";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);
        // The sequence stops if this GameObject is deactivated mid-run.
        StartCoroutine(GameManager.Instance.Excute());
    }

}
