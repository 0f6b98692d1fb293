/*
 * Zooms into the PC desk when clicked. It sets BEDROOM_PCDESC as the current image, blocks travel
 * to other rooms and hides all arrows, then runs an event that calls SET_ACTIVE on the desk view
 * and then on the bedroom view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcDesk : MonoBehaviour, IPointerClickHandler
{   
    Event_tag[] events;

    void Start()
    {        
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.SET_ACTIVE;
        this.events[0].msg = "BedRoom_PcDesk";
        this.events[1].type = EVENT_TYPE.SET_ACTIVE;
        this.events[1].msg = "BedRoom";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.nowImage = NOW_IMAGE.BEDROOM_PCDESC;
        GameManager.Instance.SetCommandsSpace40();
        GameManager.Instance.isAbleToMoveOtherRoom = false;
        GameManager.Instance.SetActiveAllArrows(false);
        GameManager.Instance.SetEventData(this.events);
        // The event data is set first so that StartEvent runs this list.
        GameManager.Instance.StartEvent();
    }
}
