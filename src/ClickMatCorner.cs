/*
 * Flips the mat on click and gives the key. Which branch a click takes depends on BEDROOM_GET_KEY,
 * tested at index 2 together with a jump to HasGottenKey. The first branch sets that flag to true
 * after granting the key, and the labelled branch only shows a line saying nothing is left.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickMatCorner : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] e;

    void Start()
    {        
        this.e = new Event_tag[15];
        // This sound and SetActive run on every click, before the flag test. Each branch repeats
        // the same pair before its Exit, so the object names must stay matched.
        this.e[0].SetEvent_PlaySe(SESoundData.SE.PressEnter);
        this.e[1].SetEvent_SetActive("BedRoom_ReverseMat");
        this.e[2].SetEvent_IfSkipBool(FLAG_ID.BEDROOM_GET_KEY, COMPARE_TYPE.IF_EQUAL);
        this.e[3].SetEvent_GoTo("HasGottenKey");
        this.e[4].SetEvent_DrawText("「どこの鍵だろう？」");
        this.e[5].SetEvent_GainItem(ITEM_ID.KEY);
        this.e[6].SetEvent_SetBool(true, FLAG_ID.BEDROOM_GET_KEY);
        this.e[7].SetEvent_PlaySe(SESoundData.SE.PressEnter);
        this.e[8].SetEvent_SetActive("BedRoom_ReverseMat");
        // Exit keeps the key branch from running on into the HasGottenKey block below.
        this.e[9].SetEvent_Exit();
        this.e[10].SetEvent_SetLabel("HasGottenKey");
        this.e[11].SetEvent_DrawText("「もう何もない」");
        this.e[12].SetEvent_PlaySe(SESoundData.SE.PressEnter);
        this.e[13].SetEvent_SetActive("BedRoom_ReverseMat");
        this.e[14].SetEvent_Exit();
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
