/*
 * Opens the hall keypad view when clicked and shows one of two closed-hall images, chosen by the
 * GET_3RD_NUMBER flag. Before starting the script, the click locks room movement, hides the arrows
 * and shows the return command; GameManager.ReturnRoom later undoes this.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickDoorLock : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] e;

    void Start()
    {
        e = new Event_tag[8];

        e[0].SetEvent_SetActive("Hall_Input");

        // e[1] and e[2] choose the branch: either e[3] and e[4] activate Hall_Closed and exit, or
        // the jump to label HasGottenNumber3 activates Hall_Closed2.
        e[1].SetEvent_IfSkipBool(FLAG_ID.GET_3RD_NUMBER, COMPARE_TYPE.IF_EQUAL);

        e[2].SetEvent_GoTo("HasGottenNumber3");

        e[3].SetEvent_SetActive("Hall_Closed");

        e[4].SetEvent_Exit();

        e[5].SetEvent_SetLabel("HasGottenNumber3");

        e[6].SetEvent_SetActive("Hall_Closed2");

        e[7].SetEvent_Exit();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameManager.Instance.isPointer)
        {
            return;
        }

        Debug.Log("部屋全体のクリック");

        // ReturnRoom passes nowImage to ReturnRoomManager, so it must hold HALL_INPUT before this
        // view opens.
        GameManager.Instance.nowImage = NOW_IMAGE.HALL_INPUT;

        GameManager.Instance.SetCommandsSpace40();

        GameManager.Instance.isAbleToMoveOtherRoom = false;

        GameManager.Instance.SetActiveAllArrows(false);

        GameManager.Instance.SetEventData(e);

        GameManager.Instance.StartEvent();
    }
}
