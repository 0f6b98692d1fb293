/*
 * On a pointer-mode click, runs a one-line description script for the table.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Trial_ClickTable : MonoBehaviour, IPointerClickHandler
{
    // イベントを格納する配列
    Event_tag[] events;

    // Start is called before the first frame update
    void Start()
    {
        events = new Event_tag[2];

        events[0].SetEvent_DrawText("埃一つ落ちていない。");
        events[1].SetEvent_Exit();
    }

    // オブジェクトがクリックされたら呼ばれるメソッド
    public void OnPointerClick(PointerEventData eventData)
    {
        // Same gate as the other handlers: ignored unless Trial_GameManager reports pointer mode.
        if (!Trial_GameManager.Instance.isPointer) return;

        Debug.Log("部屋全体のクリック");

        Trial_GameManager.Instance.SetEventData(events);
        Trial_GameManager.Instance.StartEvent();
    }
}
