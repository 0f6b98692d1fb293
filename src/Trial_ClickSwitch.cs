/*
 * On a pointer-mode click, plays the light-switch script. The script applies the Room_LightOff
 * step twice around the revealed text and sets BEDROOM_GET_DRIVER. It has no branch, so every
 * click replays it in full.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Trial_ClickSwitch : MonoBehaviour, IPointerClickHandler
{
    // イベントを格納する配列
    Event_tag[] events;

    // Start is called before the first frame update
    void Start()
    {
        events = new Event_tag[7];

        events[0].SetEvent_PlaySe(SESoundData.SE.PushSwitch);
        events[1].SetEvent_SetActive("Room_LightOff");
        events[2].SetEvent_PlaySe(SESoundData.SE.GetKeyPoint);
        events[3].SetEvent_DrawText("「！　壁に数字が書いてあるぞ」");
        events[4].SetEvent_SetActive("Room_LightOff");
        // The flag is set after the text, just before Exit.
        events[5].SetEvent_SetBool(true, FLAG_ID.BEDROOM_GET_DRIVER);
        events[6].SetEvent_Exit();
    }

    // オブジェクトがクリックされたら呼ばれるメソッド
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!Trial_GameManager.Instance.isPointer) return;

        Debug.Log("部屋全体のクリック");

        Trial_GameManager.Instance.SetEventData(events);
        Trial_GameManager.Instance.StartEvent();
    }
}
