/*
 * Runs the keypad's click script in pointer mode. The script checks GET_2ND_NUMBER, which the
 * keypad's success script sets. The step after that check jumps to HasOpendBox. The other path
 * shows the keypad panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Trial_ClickBoxKey : MonoBehaviour, IPointerClickHandler
{
    // イベントを格納する配列
    Event_tag[] events;

    // Start is called before the first frame update
    void Start()
    {
        events = new Event_tag[8];

        events[0].SetEvent_IfSkipBool(FLAG_ID.GET_2ND_NUMBER, COMPARE_TYPE.IF_EQUAL);
        events[1].SetEvent_GoTo("HasOpendBox");
        events[2].SetEvent_DrawText("キーパッドだ。");
        events[3].SetEvent_SetActive("PushNumberPanel");
        events[4].SetEvent_Exit();
        // Must match the GoTo string exactly, including its spelling.
        events[5].SetEvent_SetLabel("HasOpendBox");
        events[6].SetEvent_DrawText("「もう中には何も入ってない」");
        events[7].SetEvent_Exit();
    }

    // オブジェクトがクリックされたら呼ばれるメソッド
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!Trial_GameManager.Instance.isPointer) return;

        Trial_GameManager.Instance.SetEventData(events);
        Trial_GameManager.Instance.StartEvent();
    }
}
