/*
 * On a pointer-mode click, runs a two-line script for looking under the table.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Trial_ClickTableUnder : MonoBehaviour, IPointerClickHandler
{
    // イベントを格納する配列
    Event_tag[] events;

    // Start is called before the first frame update
    void Start()
    {
        events = new Event_tag[3];

        events[0].SetEvent_DrawText("「テーブルの下に何かあるかな？」");
        events[1].SetEvent_DrawText("「…………何もない」");
        events[2].SetEvent_Exit();
    }

    // オブジェクトがクリックされたら呼ばれるメソッド
    public void OnPointerClick(PointerEventData eventData)
    {
        // No debug log here, unlike most handlers; the gate and handoff order are the same.
        if (!Trial_GameManager.Instance.isPointer) return;

        Trial_GameManager.Instance.SetEventData(events);
        Trial_GameManager.Instance.StartEvent();
    }
}
