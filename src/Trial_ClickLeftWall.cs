/*
 * Runs the left wall's click script in pointer mode. The first visit sets GET_1ST_NUMBER and plays
 * the uncovering steps on the wall objects. The flag check at the top then sends later clicks to
 * the short WallHasBroken block.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Trial_ClickLeftWall : MonoBehaviour, IPointerClickHandler
{
    // イベントを格納する配列
    Event_tag[] e;

    // Start is called before the first frame update
    void Start()
    {
        e = new Event_tag[14];

        e[0].SetEvent_IfSkipBool(FLAG_ID.GET_1ST_NUMBER, COMPARE_TYPE.IF_EQUAL);
        e[1].SetEvent_GoTo("WallHasBroken");
        e[2].SetEvent_DrawText("「？　ここだけ壁の色が違うぞ……？」");
        e[3].SetEvent_PlaySe(SESoundData.SE.BreakPapaer);
        // The flag is set before the visuals, so the branch switches on the next click.
        e[4].SetEvent_SetBool(true, FLAG_ID.GET_1ST_NUMBER);
        e[5].SetEvent_SetActive("WallLeft_Uncover");
        e[6].SetEvent_SetActive("WallLeft_Cover");
        e[7].SetEvent_PlaySe(SESoundData.SE.GetKeyPoint);
        e[8].SetEvent_DrawText("「壁紙の後ろに文字が書かれてる」");
        e[9].SetEvent_Exit();

        e[10].SetEvent_SetLabel("WallHasBroken");
        e[11].SetEvent_PlaySe(SESoundData.SE.GetKeyPoint);
        e[12].SetEvent_DrawText("壁に数字が書かれている");
        e[13].SetEvent_Exit();
    }

    // オブジェクトがクリックされたら呼ばれるメソッド
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!Trial_GameManager.Instance.isPointer) return;

        Debug.Log("部屋全体のクリック");

        Trial_GameManager.Instance.SetEventData(e);
        Trial_GameManager.Instance.StartEvent();
    }
}
