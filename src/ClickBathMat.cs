/*
 * Moves the bath mat back and forth on each click, keeping the BATHROOM_MOVE_MAT flag in step. The
 * script runs through GameManager.StartEvent rather than a coroutine on this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ClickBathMat : MonoBehaviour,IPointerClickHandler
{
    private Event_tag[] e;
    private void Start()
    {
        e = new Event_tag[13];
        // With the flag set, control goes to MatHasMoved. Otherwise the first branch runs and sets
        // the flag to true.
        e[0].SetEvent_IfSkipBool(FLAG_ID.BATHROOM_MOVE_MAT, COMPARE_TYPE.IF_EQUAL);
        e[1].SetEvent_GoTo("MatHasMoved");
        e[2].SetEvent_PlaySe(SESoundData.SE.GetKey);
        e[3].SetEvent_SetActive("BathRoom_FloorMat");
        e[4].SetEvent_SetActive("BathRoom_FloorMat_Moved");
        e[5].SetEvent_SetBool(true, FLAG_ID.BATHROOM_MOVE_MAT);
        e[6].SetEvent_Exit();

        e[7].SetEvent_SetLabel("MatHasMoved");
        // This branch names the same two objects as the first branch, in reverse order, and clears
        // the flag, so two clicks return to the starting state.
        e[8].SetEvent_PlaySe(SESoundData.SE.GetKey);
        e[9].SetEvent_SetActive("BathRoom_FloorMat_Moved");
        e[10].SetEvent_SetActive("BathRoom_FloorMat");
        e[11].SetEvent_SetBool(false, FLAG_ID.BATHROOM_MOVE_MAT);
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
        GameManager.Instance.StartEvent();
    }
}
