/*
 * Opens the upper chest drawer on click with one fixed result. The steps are the open sound,
 * SetActive on the drawer view, an empty-drawer line, the close sound, the same SetActive again,
 * and exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickRoomChestDrawerUp : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;
    Event_tag[] events2;
    Event_tag[] events3;

    void Start()
    {        
        this.events = new Event_tag[6];
        // 引き出しを調べる
		this.events[0].SetEvent_PlaySe (SESoundData.SE.OpenDrawer);
		this.events[1].SetEvent_SetActive ("BedRoom_OpenDraweUp");
		this.events[2].SetEvent_DrawText ("「からっぽだ。」");
		this.events[3].SetEvent_PlaySe (SESoundData.SE.CloseDrawer);
		// This uses the same object name as index 1, so edit both together.
		this.events[4].SetEvent_SetActive ("BedRoom_OpenDraweUp");
		this.events[5].SetEvent_Exit ();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        GameManager.Instance.SetEventData(this.events);
        StartCoroutine(GameManager.Instance.Excute());
    }
}
