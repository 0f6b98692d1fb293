/*
 * Zooms into the TV desk when clicked. It sets BEDROOM_TVDESC as the current image, blocks travel
 * to other rooms and hides all arrows, then runs a SET_ACTIVE on the desk view and then on the
 * bedroom view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickTvDesk : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {        
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.SET_ACTIVE;
        this.events[0].msg = "BedRoom_TvDesk";
        this.events[1].type = EVENT_TYPE.SET_ACTIVE;
        this.events[1].msg = "BedRoom";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("ClickTvDesk");

        GameManager.Instance.nowImage = NOW_IMAGE.BEDROOM_TVDESC;
        GameManager.Instance.SetCommandsSpace40();
        GameManager.Instance.isAbleToMoveOtherRoom = false;
        GameManager.Instance.SetActiveAllArrows(false);
        // The list is loaded before StartEvent so that call runs it.
        GameManager.Instance.SetEventData(this.events);
        GameManager.Instance.StartEvent();
    }
}
