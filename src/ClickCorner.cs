/*
 * Switches the bedroom to its corner view when clicked and pointer input is allowed. It records
 * the corner as the current image, blocks moving to other rooms and hides every arrow, then loads
 * its event list into the game manager and starts it with StartEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickCorner : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    // Start is called before the first frame update
    void Start()
    {        
        this.events = new Event_tag[3];
        this.events[0].type = EVENT_TYPE.SET_ACTIVE;
        this.events[0].msg = "BedRoom_Corner";
        this.events[1].type = EVENT_TYPE.SET_ACTIVE;
        this.events[1].msg = "BedRoom";
        this.events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("ClickCorner");

        GameManager.Instance.nowImage = NOW_IMAGE.BEDROOM_CORNER;
        GameManager.Instance.SetCommandsSpace40();
        GameManager.Instance.isAbleToMoveOtherRoom = false;
        GameManager.Instance.SetActiveAllArrows(false);
        // The list must be loaded before StartEvent, which runs whatever data the manager holds.
        GameManager.Instance.SetEventData(this.events);
        GameManager.Instance.StartEvent();
    }

}
