/*
 * Builds a three-way event script for the lower TV-rack drawer once in Start and, on each click in
 * pointer mode, hands it to GameManager to run. The script branches on whether the cable was
 * already taken and whether the driver is the selected item, ending each branch with an exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//TVラックにある下の引き出しをクリックした際のスクリプト

public class ClickTvDrawerDown : MonoBehaviour, IPointerClickHandler
{
    [Header("下の引き出しが開いている画像")]
    [SerializeField]
    private GameObject obj;// 下の引き出しが開いている画像

    private Event_tag[] e;

    void Start(){
        // The size must cover the last used index, 23; unset slots would stay zero-initialised
        // structs.
        e = new Event_tag[24];
        // @答え合わせ
        e[0].SetEvent_IfSkipBool(FLAG_ID.BEDROOM_GET_CABLE, COMPARE_TYPE.IF_EQUAL);
        e[1].SetEvent_GoTo("HasGottenCable");

        e[2].SetEvent_IfSkipBool(FLAG_ID.CURRENT_SELECTED_ITEM_DRIVER, COMPARE_TYPE.IF_EQUAL);
        e[3].SetEvent_GoTo("UseCable");

        e[4].SetEvent_PlaySe(SESoundData.SE.OpenDrawer);// SEを鳴らす
        e[5].SetEvent_DrawText("「開かないぞ……\n　鍵穴もないし、開けるなら道具を使って開けるしかないかな……」");// テキスト表示
        // Each branch ends in Exit so it does not run on into the next labelled block.
        e[6].SetEvent_Exit();// while文抜ける

        e[7].SetEvent_SetLabel("UseCable");
        e[8].SetEvent_PlaySe(SESoundData.SE.OpenDrawer);// SEを鳴らす
        e[9].SetEvent_SetActive("BedRoom_TvDeskOpenDrawerDown");
        e[10].SetEvent_DrawText("「よし！　開いた！」");
        e[11].SetEvent_LoseItem(ITEM_ID.DRIVER);
        e[12].SetEvent_GainItem(ITEM_ID.CABLE);
        // Setting this flag routes every later click to the HasGottenCable branch.
        e[13].SetEvent_SetBool(true, FLAG_ID.BEDROOM_GET_CABLE);
        e[14].SetEvent_PlaySe(SESoundData.SE.CloseDrawer);
        e[15].SetEvent_SetActive("BedRoom_TvDeskOpenDrawerDown");
        e[16].SetEvent_Exit();// while文抜ける

        e[17].SetEvent_SetLabel("HasGottenCable");
        e[18].SetEvent_PlaySe(SESoundData.SE.OpenDrawer);// SEを鳴らす
        e[19].SetEvent_SetActive("BedRoom_TvDeskOpenDrawerDown");
        e[20].SetEvent_DrawText("「もう何も入ってない」");
        e[21].SetEvent_PlaySe(SESoundData.SE.CloseDrawer);
        e[22].SetEvent_SetActive("BedRoom_TvDeskOpenDrawerDown");
        e[23].SetEvent_Exit();// while文抜ける
    }
	
    // ポインター情報をターゲットにクリックを実行（引数の eventData を使用できます）
    public void OnPointerClick(PointerEventData eventData){
        if (!GameManager.Instance.isPointer) return;
        Debug.Log("部屋全体のクリック");

		// The script must be handed over before Excute starts, since the coroutine runs whatever
		// data was set last.
		GameManager.Instance.SetEventData(e);
		StartCoroutine(GameManager.Instance.Excute());
    }
}
