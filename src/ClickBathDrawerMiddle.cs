/*
 * Middle-drawer script, the single step of the drawer puzzle kept in GameManager's GREEN counter.
 * With the cutter flag unset, a GREEN of 0 goes to ClickOne, which needs RED at 3 and BLUE at 0
 * before adding 1 to GREEN. A GREEN of 1 goes to ClickTwo, which jumps straight to Failure, so a
 * second middle click resets the puzzle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBathDrawerMiddle : MonoBehaviour,IPointerClickHandler
{
    private Event_tag[] e;
    private void Start()
    {
        e = new Event_tag[31];
        e[0].SetEvent_PlaySe(SESoundData.SE.OpenSmallDrawer);
        e[1].SetEvent_SetActive("BathRoom_OpenMiddle");

        e[2].SetEvent_IfSkipBool(FLAG_ID.BATHROOM_GET_CUTTER,COMPARE_TYPE.IF_EQUAL);
        e[3].SetEvent_GoTo("HasGottenCutter");

        // Only GREEN values 0 and 1 are routed. Any other value falls through into Failure,
        // zeroing RED, GREEN and BLUE.
        e[4].SetEvent_IfSkipVariable(0, VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN, COMPARE_TYPE.IF_EQUAL);
        e[5].SetEvent_GoTo("ClickOne");

        e[6].SetEvent_IfSkipVariable(1, VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN, COMPARE_TYPE.IF_EQUAL);
        e[7].SetEvent_GoTo("ClickTwo");
        e[8].SetEvent_SetLabel("Failure");

        e[9].SetEvent_SetVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED,SET_VARIABLE_TYPE.ASSIGN);
        e[10].SetEvent_SetVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN,SET_VARIABLE_TYPE.ASSIGN);
        e[11].SetEvent_SetVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE,SET_VARIABLE_TYPE.ASSIGN);
        e[12].SetEvent_PlaySe(SESoundData.SE.CloseSmallDrawer);
        e[13].SetEvent_SetActive("BathRoom_OpenMiddle");
        e[14].SetEvent_Exit();

        e[15].SetEvent_SetLabel("ClickOne");
        // This step requires the near drawer's three steps to be done (RED at 3) and no far-drawer
        // progress yet (BLUE at 0).
        e[16].SetEvent_IfSkipVariable(3,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED,COMPARE_TYPE.IF_NOT_EQUAL);
        e[17].SetEvent_GoTo("Failure");
        e[18].SetEvent_IfSkipVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE,COMPARE_TYPE.IF_NOT_EQUAL);
        e[19].SetEvent_GoTo("Failure");
        e[20].SetEvent_SetVariable(1,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN,SET_VARIABLE_TYPE.ADD);
        e[21].SetEvent_PlaySe(SESoundData.SE.GetItem);
        e[22].SetEvent_SetActive("BathRoom_OpenMiddle");
        e[23].SetEvent_Exit();
        // ClickTwo only redirects to Failure.
        e[24].SetEvent_SetLabel("ClickTwo");
        e[25].SetEvent_GoTo("Failure");
        // This branch is reached once the cutter flag is set, and the counters are not touched.
        e[26].SetEvent_SetLabel("HasGottenCutter");
        e[27].SetEvent_DrawText("「何もない」");
        e[28].SetEvent_PlaySe(SESoundData.SE.CloseSmallDrawer);
        e[29].SetEvent_SetActive("BathRoom_OpenMiddle");
        e[30].SetEvent_Exit();
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameManager.Instance.isPointer)
        {
            return;
        }
        Debug.Log("部屋全体のクリック");
        GameManager.Instance.SetEventData(e);
        StartCoroutine(GameManager.Instance.Excute());
    }
}
