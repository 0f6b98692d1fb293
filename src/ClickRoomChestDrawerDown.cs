/*
 * Makes the lower chest drawer give up the hammer only after repeated tries. A click first tests
 * BEDROOM_GET_HAMMER, then tests the check count against 0, 1 and 2, with each test paired with a
 * jump to a labelled block. Every block ends in Exit so it never runs into the next. The
 * unlabelled path at index 8 opens the drawer, grants the hammer and sets both flags, after which
 * clicks reach HasGottenHammer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickRoomChestDrawerDown : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;
    Event_tag[] events2;
    Event_tag[] events3;

    void Start()
    {        
        this.events = new Event_tag[39];
        // ハンマーゲット済みの場合
		this.events[0].SetEvent_IfSkipBool (FLAG_ID.BEDROOM_GET_HAMMER, COMPARE_TYPE.IF_EQUAL);
		this.events[1].SetEvent_GoTo ("HasGottenHammer");
		// 調べた回数でそれぞれ分岐
		this.events[2].SetEvent_IfSkipVariable (0, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, COMPARE_TYPE.IF_EQUAL);
		this.events[3].SetEvent_GoTo ("CheckOne");
		this.events[4].SetEvent_IfSkipVariable (1, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, COMPARE_TYPE.IF_EQUAL);
		this.events[5].SetEvent_GoTo ("CheckTwo");
		this.events[6].SetEvent_IfSkipVariable (2, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, COMPARE_TYPE.IF_EQUAL);
		this.events[7].SetEvent_GoTo ("CheckThree");

		// Worked count: on clicks one to three the counter reads 0, 1 and 2, which jump to
		// CheckOne, CheckTwo and CheckThree, and each of those adds 1. On the fourth click the
		// counter is 3, none of the tests match, and control arrives here.
		this.events[8].SetEvent_PlaySe (SESoundData.SE.OpenDrawer);
		this.events[9].SetEvent_SetActive ("BedRoom_OpenDrawerDown");
		this.events[10].SetEvent_DrawText ("「開いた！」");
		this.events[11].SetEvent_GainItem (ITEM_ID.HUMMER);
		this.events[12].SetEvent_SetBool (true, FLAG_ID.BEDROOM_GET_HAMMER);
		// This flag is set alongside the hammer flag, but only BEDROOM_GET_HAMMER is tested in
		// this list.
		this.events[13].SetEvent_SetBool (true, FLAG_ID.BEDROOM_CHECK_DRAWER_MORE_THAN_THREETIME);
		this.events[14].SetEvent_PlaySe (SESoundData.SE.CloseDrawer);
		this.events[15].SetEvent_SetActive ("BedRoom_OpenDrawerDown");
		this.events[16].SetEvent_Exit ();
        // 一回目
        this.events[17].SetEvent_SetLabel ("CheckOne");
		this.events[18].SetEvent_PlaySe (SESoundData.SE.CloseDrawer);
		this.events[19].SetEvent_DrawText ("「開かない。　……何かに引っかかってるのかな？」");
		// Adding 1 is what moves the next click to the following label. Without it, every click
		// would replay CheckOne.
		this.events[20].SetEvent_SetVariable (1, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, SET_VARIABLE_TYPE.ADD);
		this.events[21].SetEvent_Exit ();
        // 二回目
        this.events[22].SetEvent_SetLabel ("CheckTwo");
		this.events[23].SetEvent_PlaySe (SESoundData.SE.CloseDrawer);
		this.events[24].SetEvent_DrawText ("「うーん……開きそうで開かない」");
		this.events[25].SetEvent_SetVariable (1, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, SET_VARIABLE_TYPE.ADD);
		this.events[26].SetEvent_Exit ();
        // 3回目
        this.events[27].SetEvent_SetLabel ("CheckThree");
		this.events[28].SetEvent_PlaySe (SESoundData.SE.CloseDrawer);
		this.events[29].SetEvent_DrawText ("「もうちょっとで……開きそうなんだけど」");
		this.events[30].SetEvent_SetVariable (1, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, SET_VARIABLE_TYPE.ADD);
		this.events[31].SetEvent_Exit ();
        // もうハンマーゲット済み
        this.events[32].SetEvent_SetLabel ("HasGottenHammer");
		this.events[33].SetEvent_PlaySe (SESoundData.SE.OpenDrawer);
		this.events[34].SetEvent_SetActive ("BedRoom_OpenDrawerDown");
		this.events[35].SetEvent_DrawText ("「もう何も入っていない」");
		this.events[36].SetEvent_PlaySe (SESoundData.SE.CloseDrawer);
		this.events[37].SetEvent_SetActive ("BedRoom_OpenDrawerDown");
		this.events[38].SetEvent_Exit ();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("ベッドルームのタンスの上の引き出しがクリックされました");

        GameManager.Instance.SetEventData(this.events);
        StartCoroutine(GameManager.Instance.Excute());
    }
}
