/*
 * Shows one of two descriptions of the floor number, chosen by the BATHROOM_TURN_OFF_THE_LIGHT
 * flag that the light switch sets, and runs the script through GameManager.StartEvent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBathNumber : MonoBehaviour,IPointerClickHandler
{
    private Event_tag[] e;
    private void Start()
    {
        e = new Event_tag[7];

            // The flag routes to the TurnOffTheLight label, and each branch ends in its own Exit.
            e[0].SetEvent_IfSkipBool(FLAG_ID.BATHROOM_TURN_OFF_THE_LIGHT,COMPARE_TYPE.IF_EQUAL);
            e[1].SetEvent_GoTo("TurnOffTheLight");

            e[2].SetEvent_DrawText("床に大きく数字が書いてある");
            e[3].SetEvent_Exit();

            e[4].SetEvent_SetLabel("TurnOffTheLight");

            e[5].SetEvent_DrawText("床に書かれた数字が黄色く光っている");
            e[6].SetEvent_Exit();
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
