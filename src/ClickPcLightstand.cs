/*
 * Answers a click on the light stand with one text line, the same one ClickPcLight shows. It runs
 * through a DRAW_TEXT and EVENT_EXIT list in the Excute coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcLightstand : MonoBehaviour, IPointerClickHandler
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
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);
        // The sequence stops if this GameObject is deactivated during the run.
        StartCoroutine(GameManager.Instance.Excute());
    }
}
