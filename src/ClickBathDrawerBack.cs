/*
 * Far-drawer script, the last stage of a three-drawer order puzzle whose progress lives in
 * GameManager's RED, GREEN and BLUE check counters. A click first goes to HasGottenCutter once the
 * cutter flag is set, and otherwise routes on the BLUE count to a stage label. Each stage needs
 * RED at 3 and GREEN at 1 and then adds 1 to BLUE. The third stage also grants the cutter and sets
 * its flag, and any mismatch jumps to Failure, which zeroes all three counters.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBathDrawerBack : MonoBehaviour,IPointerClickHandler
{
    private Event_tag[] e;
    private void Start()
    {
        // There are fifty-two entries, indices 0 to 51. Each GoTo names a SetLabel string, so
        // renaming a label means renaming it in every GoTo that targets it.
        e = new Event_tag[52];
        e[0].SetEvent_PlaySe(SESoundData.SE.OpenSmallDrawer);
        e[1].SetEvent_SetActive("BathRoom_OpenFar");

        e[2].SetEvent_IfSkipBool(FLAG_ID.BATHROOM_GET_CUTTER,COMPARE_TYPE.IF_EQUAL);
        e[3].SetEvent_GoTo("HasGottenCutter");

        // A BLUE of 0, 1 or 2 picks ClickOne, ClickTwo or ClickThree. Any other value falls
        // through to Failure, but BLUE only reaches 3 together with the cutter flag, so the check
        // at entry 2 catches that case first.
        e[4].SetEvent_IfSkipVariable(0, VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE, COMPARE_TYPE.IF_EQUAL);
        e[5].SetEvent_GoTo("ClickOne");

        e[6].SetEvent_IfSkipVariable(1, VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE, COMPARE_TYPE.IF_EQUAL);
        e[7].SetEvent_GoTo("ClickTwo");

        e[8].SetEvent_IfSkipVariable(2, VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE, COMPARE_TYPE.IF_EQUAL);
        e[9].SetEvent_GoTo("ClickThree");

        e[10].SetEvent_SetLabel("Failure");

        // Failure resets all three counters, so the puzzle restarts from zero whichever drawer was
        // clicked out of order.
        e[11].SetEvent_SetVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED,SET_VARIABLE_TYPE.ASSIGN);
        e[12].SetEvent_SetVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN,SET_VARIABLE_TYPE.ASSIGN);
        e[13].SetEvent_SetVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE,SET_VARIABLE_TYPE.ASSIGN);
        e[14].SetEvent_PlaySe(SESoundData.SE.CloseSmallDrawer);
        e[15].SetEvent_SetActive("BathRoom_OpenFar");

        e[16].SetEvent_Exit();

        e[17].SetEvent_SetLabel("ClickOne");
        // The guards require RED already at 3 and GREEN at 1, meaning the near drawer has been
        // advanced three times and the middle drawer once. Otherwise Failure runs.
        e[18].SetEvent_IfSkipVariable(3,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED,COMPARE_TYPE.IF_NOT_EQUAL);
        e[19].SetEvent_GoTo("Failure");
        e[20].SetEvent_IfSkipVariable(1,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN,COMPARE_TYPE.IF_NOT_EQUAL);
        e[21].SetEvent_GoTo("Failure");
        e[22].SetEvent_SetVariable(1,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE,SET_VARIABLE_TYPE.ADD);
        e[23].SetEvent_PlaySe(SESoundData.SE.GetKey);
        e[24].SetEvent_SetActive("BathRoom_OpenFar");
        e[25].SetEvent_Exit();

        e[26].SetEvent_SetLabel("ClickTwo");
        e[27].SetEvent_IfSkipVariable(3,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED,COMPARE_TYPE.IF_NOT_EQUAL);
        e[28].SetEvent_GoTo("Failure");
        e[29].SetEvent_IfSkipVariable(1,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN,COMPARE_TYPE.IF_NOT_EQUAL);
        e[30].SetEvent_GoTo("Failure");
        e[31].SetEvent_SetVariable(1,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE,SET_VARIABLE_TYPE.ADD);
        e[32].SetEvent_PlaySe(SESoundData.SE.GetKey);
        e[33].SetEvent_SetActive("BathRoom_OpenFar");
        e[34].SetEvent_Exit();

        e[35].SetEvent_SetLabel("ClickThree");
        e[36].SetEvent_IfSkipVariable(3,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED,COMPARE_TYPE.IF_NOT_EQUAL);
        e[37].SetEvent_GoTo("Failure");
        e[38].SetEvent_IfSkipVariable(1,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN,COMPARE_TYPE.IF_NOT_EQUAL);
        e[39].SetEvent_GoTo("Failure");
        e[40].SetEvent_SetVariable(1,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE,SET_VARIABLE_TYPE.ADD);
        // On the third correct click BLUE becomes 3, the cutter is granted and the flag is set,
        // which sends every later click to HasGottenCutter.
        e[41].SetEvent_DrawText("「！？　何かあるぞ」");
        e[42].SetEvent_GainItem(ITEM_ID.CUTTER);
        e[43].SetEvent_SetBool(true,FLAG_ID.BATHROOM_GET_CUTTER);
        e[44].SetEvent_PlaySe(SESoundData.SE.GetItem);
        e[45].SetEvent_SetActive("BathRoom_OpenFar");
        e[46].SetEvent_Exit();

        e[47].SetEvent_SetLabel("HasGottenCutter");
        e[48].SetEvent_DrawText("「何もない」");
        e[49].SetEvent_PlaySe(SESoundData.SE.CloseSmallDrawer);
        e[50].SetEvent_SetActive("BathRoom_OpenFar");
        e[51].SetEvent_Exit();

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
