/*
 * Lets the player break into the pot with the hammer. A click checks BEDROOM_GET_DRIVER first,
 * then CURRENT_SELECTED_ITEM_HAMMER, and runs one of three labelled blocks, each ending in Exit.
 * UseHammer plays the break sound, swaps the hammer for the driver and sets BEDROOM_GET_DRIVER,
 * after which clicks go to HasGottenDriver. Without the hammer the pot only shows hint text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPot : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    // Start is called before the first frame update
    void Start()
    {
        this.events = new Event_tag[18];
        // The driver test comes before the hammer test so that an opened pot no longer reacts to
        // the hammer.
        this.events[0].SetEvent_IfSkipBool (FLAG_ID.BEDROOM_GET_DRIVER, COMPARE_TYPE.IF_EQUAL);
        this.events[1].SetEvent_GoTo ("HasGottenDriver");
        this.events[2].SetEvent_IfSkipBool (FLAG_ID.CURRENT_SELECTED_ITEM_HAMMER, COMPARE_TYPE.IF_EQUAL);
        this.events[3].SetEvent_GoTo ("UseHammer");
        this.events[4].SetEvent_DrawText ("大きな陶器の壺だ。");
		this.events[5].SetEvent_DrawText ("「中に何か入ってるみたいだけど……\n　床に固定されてるから倒して取ることもできないな」");
		this.events[6].SetEvent_DrawText ("「何か道具を探さないと」");
		this.events[7].SetEvent_Exit ();
        this.events[8].SetEvent_SetLabel ("UseHammer");
        this.events[9].SetEvent_PlaySe (SESoundData.SE.BrokePot);
        this.events[10].SetEvent_DrawText ("ハンマーを使って小さな穴をあけた！");
        this.events[11].SetEvent_LoseItem (ITEM_ID.HUMMER);
        this.events[12].SetEvent_GainItem (ITEM_ID.DRIVER);
        this.events[13].SetEvent_SetBool (true, FLAG_ID.BEDROOM_GET_DRIVER);
        this.events[14].SetEvent_Exit ();
        this.events[15].SetEvent_SetLabel ("HasGottenDriver");
		this.events[16].SetEvent_DrawText ("「もう特に調べるところはない」");
		this.events[17].SetEvent_Exit ();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.events);        
        GameManager.Instance.StartEvent ();
    }
}
