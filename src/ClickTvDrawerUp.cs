/*
 * Builds a fixed, unbranched event script for the upper TV-rack drawer in Start by filling
 * Event_tag fields directly, and on each click in pointer mode passes it to GameManager and starts
 * its execution coroutine.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//TVラックにある上の引き出しをクリックした際のスクリプト

public class ClickTvDrawerUp : MonoBehaviour, IPointerClickHandler
{
    [Header("上の引き出しが開いている画像")]
    [SerializeField]
    private GameObject obj;// 上の引き出しが開いている画像

    private Event_tag[] events;

    private void Start(){
        // Fields are set by hand; PLAY_SE reads the sound number from param1, and SET_ACTIVE and
        // DRAW_TEXT read msg, matching what the SetEvent_ helpers store.
        events = new Event_tag[7];
        events[0].type = EVENT_TYPE.PLAY_SE;
        events[0].param1 = 8;
        events[1].type = EVENT_TYPE.SET_ACTIVE;
        events[1].msg = "BedRoom_TvDeskOpenDrawerUp";
        events[2].type = EVENT_TYPE.DRAW_TEXT;
        events[2].msg = "引き出しを開けた！";
        events[3].type = EVENT_TYPE.DRAW_TEXT;
        events[3].msg = "「何もない……」";
        events[4].type = EVENT_TYPE.PLAY_SE;
        events[4].param1 = 10;
        events[5].type = EVENT_TYPE.SET_ACTIVE;
        events[5].msg = "BedRoom_TvDeskOpenDrawerUp";
        events[6].type = EVENT_TYPE.EVENT_EXIT;
    }
    // ポインター情報をターゲットにクリックを実行（引数の eventData を使用できます）
	public void OnPointerClick(PointerEventData eventData){
        // Clicks are ignored unless GameManager is in pointer mode.
        if (!GameManager.Instance.isPointer) return;		
		Debug.Log("部屋全体のクリック");

		GameManager.Instance.SetEventData(events);
		StartCoroutine(GameManager.Instance.Excute());	
	}
}
