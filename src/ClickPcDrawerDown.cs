/*
 * Opens the lower PC-desk drawer with the key. A click branches on two flags, BEDROOM_GET_BATTERY
 * first and CURRENT_SELECTED_ITEM_KEY second, into three paths laid out as labelled blocks that
 * each end in Exit. With the key selected, UseKey swaps the key for the battery and sets
 * BEDROOM_GET_BATTERY, which sends later clicks to HasGottenBattery. Otherwise the drawer reports
 * it is locked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcDrawerDown : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] e;

    // Start is called before the first frame update
    void Start()
    {
        this.e = new Event_tag[24];
        // The battery test comes first so that, once the battery is taken, holding the key no
        // longer reaches UseKey.
        this.e[0].SetEvent_IfSkipBool (FLAG_ID.BEDROOM_GET_BATTERY, COMPARE_TYPE.IF_EQUAL);
		this.e[1].SetEvent_GoTo ("HasGottenBattery");
        this.e[2].SetEvent_IfSkipBool (FLAG_ID.CURRENT_SELECTED_ITEM_KEY, COMPARE_TYPE.IF_EQUAL);
		this.e[3].SetEvent_GoTo ("UseKey");
		this.e[4].SetEvent_PlaySe (SESoundData.SE.OpenDrawer);
        this.e[5].SetEvent_DrawText ("「鍵がかかってる」");
		// Exit stops the locked path before the UseKey label.
		this.e[6].SetEvent_Exit ();
        this.e[7].SetEvent_SetLabel ("UseKey");
		this.e[8].SetEvent_PlaySe (SESoundData.SE.OpenDrawer);
		this.e[9].SetEvent_SetActive ("BedRoom_PcDeskOpenDrawerDown");
		this.e[10].SetEvent_DrawText ("「開いた！」");
		this.e[11].SetEvent_LoseItem (ITEM_ID.KEY);
		this.e[12].SetEvent_GainItem (ITEM_ID.BATTLEY);
		this.e[13].SetEvent_SetBool (true, FLAG_ID.BEDROOM_GET_BATTERY);
		this.e[14].SetEvent_PlaySe (SESoundData.SE.CloseDrawer);
		this.e[15].SetEvent_SetActive ("BedRoom_PcDeskOpenDrawerDown");
		this.e[16].SetEvent_Exit ();
        this.e[17].SetEvent_SetLabel ("HasGottenBattery");
		this.e[18].SetEvent_PlaySe (SESoundData.SE.OpenDrawer);
		this.e[19].SetEvent_SetActive ("BedRoom_PcDeskOpenDrawerDown");
		this.e[20].SetEvent_DrawText ("「もう何もない」");
		this.e[21].SetEvent_PlaySe (SESoundData.SE.CloseDrawer);
		this.e[22].SetEvent_SetActive ("BedRoom_PcDeskOpenDrawerDown");
		this.e[23].SetEvent_Exit ();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.e);
        StartCoroutine(GameManager.Instance.Excute());
    }
}
