/*
 * Shows a text line about the mouse on click. Start fills a three-entry list with DRAW_TEXT at
 * index 0 and EVENT_EXIT at index 2, and the game manager runs it through Excute.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcMouse : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    // Start is called before the first frame update
    void Start()
    {
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "何の変哲もないマウスだ。";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored while isPointer is false.
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);
        StartCoroutine(GameManager.Instance.Excute());
    }
}
