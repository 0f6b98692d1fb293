/*
 * Bathroom light switch. Each click plays a sound, then picks one of four branches from the light
 * flag and the mat flag, changes the visible room objects and flips BATHROOM_TURN_OFF_THE_LIGHT.
 * The mat flag matters because the dark room has separate objects for the mat in place and the mat
 * moved. The light-on side is handled by the fall-through and MatMoved branches, and the light-off
 * side by TurnOffTheLight and MatMovedInDark.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBathRoomSwitch : MonoBehaviour,IPointerClickHandler
{
    private Event_tag[] e;
    private void Start()
    {
        e = new Event_tag[30];

        e[0].SetEvent_PlaySe(SESoundData.SE.GetItem);
        // The light flag is tested before the mat flag. On the light-on side, the mat test picks
        // MatMoved.
        e[1].SetEvent_IfSkipBool(FLAG_ID.BATHROOM_TURN_OFF_THE_LIGHT, COMPARE_TYPE.IF_EQUAL);
        e[2].SetEvent_GoTo("TurnOffTheLight");
        e[3].SetEvent_IfSkipBool(FLAG_ID.BATHROOM_MOVE_MAT, COMPARE_TYPE.IF_EQUAL);
        e[4].SetEvent_GoTo("MatMoved");
        e[5].SetEvent_SetActive("BathRoomInDark");
        e[6].SetEvent_SetActive("BathRoom");
        e[7].SetEvent_SetActive("BathRoom_FloorMat");
        e[8].SetEvent_SetBool(true, FLAG_ID.BATHROOM_TURN_OFF_THE_LIGHT);
        e[9].SetEvent_Exit();


        e[10].SetEvent_SetLabel("MatMoved");
        e[11].SetEvent_SetActive("BathRoom_MoveMatInDark");
        e[12].SetEvent_SetActive("BathRoom");
        e[13].SetEvent_SetActive("BathRoom_FloorMat_Moved");
        e[14].SetEvent_SetBool(true, FLAG_ID.BATHROOM_TURN_OFF_THE_LIGHT);
        e[15].SetEvent_Exit();


        e[16].SetEvent_SetLabel("TurnOffTheLight");
        // This is the same mat test for the light-off side. Each branch names the same three
        // objects as its light-on twin and sets the flag back to false.
        e[17].SetEvent_IfSkipBool(FLAG_ID.BATHROOM_MOVE_MAT, COMPARE_TYPE.IF_EQUAL);
        e[18].SetEvent_GoTo("MatMovedInDark");
        e[19].SetEvent_SetActive("BathRoom");
        e[20].SetEvent_SetActive("BathRoom_FloorMat");
        e[21].SetEvent_SetActive("BathRoomInDark");
        e[22].SetEvent_SetBool(false, FLAG_ID.BATHROOM_TURN_OFF_THE_LIGHT);
        e[23].SetEvent_Exit();


        e[24].SetEvent_SetLabel("MatMovedInDark");
        e[25].SetEvent_SetActive("BathRoom");
        e[26].SetEvent_SetActive("BathRoom_FloorMat_Moved");
        e[27].SetEvent_SetActive("BathRoom_MoveMatInDark");
        e[28].SetEvent_SetBool(false, FLAG_ID.BATHROOM_TURN_OFF_THE_LIGHT);
        e[29].SetEvent_Exit();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameManager.Instance.isPointer)
        {
            return;
        }
        Debug.Log("部屋全体のクリック");
        GameManager.Instance.SetEventData(e);
        GameManager.Instance.StartEvent();
    }
}
