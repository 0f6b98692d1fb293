/*
 * Near-drawer script, the first stage of the drawer puzzle, driven by GameManager's RED counter.
 * Unless the cutter flag is already set, a RED of 0, 1 or 2 routes to ClickOne, ClickTwo or
 * ClickThree, and each of these adds 1 to RED. Any other RED value, or a failed guard, lands on
 * Failure and zeroes all three counters.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBathDrawerFront : MonoBehaviour,IPointerClickHandler
{
    private Event_tag[] e;
    private void Start()
    {
        e = new Event_tag[45];
        e[0].SetEvent_PlaySe(SESoundData.SE.OpenSmallDrawer);
        e[1].SetEvent_SetActive("BathRoom_OpenNear");

        e[2].SetEvent_IfSkipBool(FLAG_ID.BATHROOM_GET_CUTTER,COMPARE_TYPE.IF_EQUAL);
        e[3].SetEvent_GoTo("HasGottenCutter");

        // Example: three clicks from a fresh state take RED 0→1→2→3. A fourth click finds RED at
        // 3, matches no branch and falls through to Failure.
        e[4].SetEvent_IfSkipVariable(0, VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED, COMPARE_TYPE.IF_EQUAL);
        e[5].SetEvent_GoTo("ClickOne");

        e[6].SetEvent_IfSkipVariable(1, VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED, COMPARE_TYPE.IF_EQUAL);
        e[7].SetEvent_GoTo("ClickTwo");

        e[8].SetEvent_IfSkipVariable(2, VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED, COMPARE_TYPE.IF_EQUAL);
        e[9].SetEvent_GoTo("ClickThree");

        e[10].SetEvent_SetLabel("Failure");

        e[11].SetEvent_SetVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED,SET_VARIABLE_TYPE.ASSIGN);
        e[12].SetEvent_SetVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN,SET_VARIABLE_TYPE.ASSIGN);
        e[13].SetEvent_SetVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE,SET_VARIABLE_TYPE.ASSIGN);
        e[14].SetEvent_PlaySe(SESoundData.SE.CloseSmallDrawer);
        e[15].SetEvent_SetActive("BathRoom_OpenNear");

        e[16].SetEvent_Exit();

        e[17].SetEvent_SetLabel("ClickOne");
        // These guards check that the middle and far drawers have not been advanced yet. If either
        // count is nonzero, the order is broken and Failure runs.
        e[18].SetEvent_IfSkipVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN,COMPARE_TYPE.IF_NOT_EQUAL);
        e[19].SetEvent_GoTo("Failure");
        e[20].SetEvent_IfSkipVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE,COMPARE_TYPE.IF_NOT_EQUAL);
        e[21].SetEvent_GoTo("Failure");
        e[22].SetEvent_SetVariable(1,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED,SET_VARIABLE_TYPE.ADD);
        e[23].SetEvent_PlaySe(SESoundData.SE.CloseSmallDrawer);
        e[24].SetEvent_SetActive("BathRoom_OpenNear");
        e[25].SetEvent_Exit();

        e[26].SetEvent_SetLabel("ClickTwo");        
        e[27].SetEvent_IfSkipVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_GREEN,COMPARE_TYPE.IF_NOT_EQUAL);
        e[28].SetEvent_GoTo("Failure");
        e[29].SetEvent_IfSkipVariable(0,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_BLUE,COMPARE_TYPE.IF_NOT_EQUAL);
        e[30].SetEvent_GoTo("Failure");
        e[31].SetEvent_SetVariable(1,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED,SET_VARIABLE_TYPE.ADD);
        e[32].SetEvent_PlaySe(SESoundData.SE.CloseSmallDrawer);
        e[33].SetEvent_SetActive("BathRoom_OpenNear");
        e[34].SetEvent_Exit();

        // Unlike the two earlier stages, this one checks neither GREEN nor BLUE before adding 1 to
        // RED.
        e[35].SetEvent_SetLabel("ClickThree");
        e[36].SetEvent_SetVariable(1,VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED,SET_VARIABLE_TYPE.ADD);
        e[37].SetEvent_PlaySe(SESoundData.SE.GetItem);
        e[38].SetEvent_SetActive("BathRoom_OpenNear");
        e[39].SetEvent_Exit();

        // Once the far drawer has granted the cutter, every click shows the empty-drawer text and
        // leaves the counters alone.
        e[40].SetEvent_SetLabel("HasGottenCutter");
        e[41].SetEvent_DrawText("「何もない」");
        e[42].SetEvent_PlaySe(SESoundData.SE.CloseSmallDrawer);
        e[43].SetEvent_SetActive("BathRoom_OpenNear");
        e[44].SetEvent_Exit();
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
