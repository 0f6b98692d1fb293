/*
 * Shows one text line about the keyboard on click. The two-entry list, DRAW_TEXT then EVENT_EXIT,
 * is run by the game manager in the Excute coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcKeyboard : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    // Start is called before the first frame update
    void Start()
    {
        this.events = new Event_tag[2];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "普通のキーボードだ";
        this.events[1].type = EVENT_TYPE.EVENT_EXIT;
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
