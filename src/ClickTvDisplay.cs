/*
 * Shows three text lines about the TV screen on click, and the last string holds a newline that
 * splits it over two lines. The game manager's Excute coroutine runs the four-entry list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickTvDisplay : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {        
        this.events = new Event_tag[4];
        this.events[0].type = EVENT_TYPE.DRAW_TEXT;
        this.events[0].msg = "壁に取り付けるタイプのテレビディスプレイだ。";
        this.events[1].type = EVENT_TYPE.DRAW_TEXT;
        this.events[1].msg = "「大きいなあ。60インチくらいかな？」";
        this.events[2].type = EVENT_TYPE.DRAW_TEXT;
        this.events[2].msg = "「……あれ？　電源スイッチが見当たらないぞ。\n　リモコンはないのかな」";
        this.events[3].type = EVENT_TYPE.EVENT_EXIT;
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
