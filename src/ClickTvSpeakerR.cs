/*
 * On a click in pointer mode, runs a two-line text event script about the right TV speaker through
 * GameManager; the script is built once in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//　テレビの右スピーカーをクリックした際のスクリプト

public class ClickTvSpeakerR : MonoBehaviour, IPointerClickHandler
{
	private Event_tag[] events;

    private void Start(){
        events = new Event_tag[3];
        events[0].type = EVENT_TYPE.DRAW_TEXT;
        events[0].msg = "テレビのスピーカーだ。";
        events[1].type = EVENT_TYPE.DRAW_TEXT;
        events[1].msg = "「こういうのって高いのかな……」";
        // The final EVENT_EXIT ends the script after the two messages.
        events[2].type = EVENT_TYPE.EVENT_EXIT;
    }
    //　ポインター情報をターゲットにクリックを実行（引数の eventData を使用できます）
	public void OnPointerClick(PointerEventData eventData){
        if (!GameManager.Instance.isPointer) return;		
		Debug.Log("部屋全体のクリック");

		GameManager.Instance.SetEventData(events);
		StartCoroutine(GameManager.Instance.Excute());	
	}
}
