/*
 * Builds the safe's click script, which branches on the CHECK_COUNT_BEDROOM_DRAWERDOWN counter.
 * Each check step is followed by a GoTo to a label, so the counter's value picks which block runs.
 * The unlabelled block sets the counter to 1, CountOne sets it to 2, and CountTwo plays the moving
 * scene and sets BEDROOM_GET_BATTERY. Repeated clicks therefore step through the three blocks in
 * order. Clicks are ignored unless Trial_GameManager is in pointer mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Trial_ClickBox : MonoBehaviour, IPointerClickHandler
{
    // イベントを格納する配列
    Event_tag[] e;

    // Start is called before the first frame update
    void Start()
    {
        e = new Event_tag[22];

        e[0].SetEvent_IfSkipVariable(1, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, COMPARE_TYPE.IF_EQUAL);
        e[1].SetEvent_GoTo("CountOne");
        e[2].SetEvent_IfSkipVariable(2, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, COMPARE_TYPE.IF_EQUAL);
        e[3].SetEvent_GoTo("CountTwo");
        e[4].SetEvent_DrawText("「頑丈そうな金庫だ」");
        e[5].SetEvent_SetVariable(1, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, SET_VARIABLE_TYPE.ASSIGN);
        e[6].SetEvent_DrawText("気になるところはない。");
        e[7].SetEvent_Exit();

        // Labels are looked up by the exact string given to the GoTo steps, so the two must match.
        e[8].SetEvent_SetLabel("CountOne");
        e[9].SetEvent_DrawText("「重そうな金庫だ。なんでこんなところに置いてあるんだろう？」");
        e[10].SetEvent_SetVariable(2, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, SET_VARIABLE_TYPE.ASSIGN);
        e[11].SetEvent_Exit();

        e[12].SetEvent_SetLabel("CountTwo");
        e[13].SetEvent_PlaySe(SESoundData.SE.GetKeyPoint);
        e[14].SetEvent_SetActive("Box_Close");
        e[15].SetEvent_SetActive("Box_Close_Moved");
        e[16].SetEvent_DrawText("金庫を動かした！");
        e[17].SetEvent_DrawText("「テーブルに番号が書いてある」");
        e[18].SetEvent_SetActive("Box_Close_Moved");
        e[19].SetEvent_SetActive("Box_Close");
        e[20].SetEvent_SetBool(true, FLAG_ID.BEDROOM_GET_BATTERY);
        e[21].SetEvent_Exit();
    }

    // オブジェクトがクリックされたら呼ばれるメソッド
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!Trial_GameManager.Instance.isPointer) return;

        Debug.Log("部屋全体のクリック");

        // The script is set before StartEvent, so the run uses this object's steps.
        Trial_GameManager.Instance.SetEventData(e);
        Trial_GameManager.Instance.StartEvent();
    }
}
