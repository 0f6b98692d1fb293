/*
 * Runs a click-triggered event script that reveals a number on the wall when the cutter is the
 * selected item. ItemPanelManager raises the cutter flag when the cutter box is selected. The
 * revealing branch sets GET_3RD_NUMBER, which ClickDoorLock reads to choose its image.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// If the cutter-selected flag is set, jumps to the tear-wallpaper branch; otherwise shows a hint
/// and exits.
/// </summary>
public class ClickUnbrokenWall : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] e;

    void Start()
    {
        e = new Event_tag[13];

        e[0].SetEvent_IfSkipBool(FLAG_ID.CURRENT_SELECTED_ITEM_CUTTER, COMPARE_TYPE.IF_EQUAL);

        e[1].SetEvent_GoTo("UseCutter");

        e[2].SetEvent_DrawText("「……？　ここだけ壁の色が違うな」");

        e[3].SetEvent_Exit();

        e[4].SetEvent_SetLabel("UseCutter");

        e[5].SetEvent_PlaySe(SESoundData.SE.GetKey);

        e[6].SetEvent_SetActive("Hall_Closed2");

        e[7].SetEvent_SetActive("Hall_Closed");

        e[8].SetEvent_DrawText("カッターを使って壁紙を破いた。");

        e[9].SetEvent_DrawText("「番号だ」");

        e[10].SetEvent_SetBool(true, FLAG_ID.HALL_CHECK_THE_BROKENWALL);

        e[11].SetEvent_SetBool(true, FLAG_ID.GET_3RD_NUMBER);

        e[12].SetEvent_Exit();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameManager.Instance.isPointer)
        {
            return;
        }

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(e);

        // Unlike the text-only click handlers, this runs through StartEvent, so the coroutine
        // belongs to GameManager rather than to this wall object.
        GameManager.Instance.StartEvent();
    }
}
