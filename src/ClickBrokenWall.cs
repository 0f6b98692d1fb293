/*
 * Plays a fixed two-line dialogue when this object is clicked. Start builds the event list once,
 * and each click hands that list to GameManager and runs it as a coroutine owned by this
 * component, unless pointer input is off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBrokenWall : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] events;

    void Start()
    {
        events = new Event_tag[3];

        events[0].type = EVENT_TYPE.DRAW_TEXT;
        events[0].msg = "「数字だ。間違いなく、脱出するのに必要な情報だろうね」";

        events[1].type = EVENT_TYPE.DRAW_TEXT;
        events[1].msg = "「結構高そうだなあ……」";

        events[2].type = EVENT_TYPE.EVENT_EXIT;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameManager.Instance.isPointer)
        {
            return;
        }

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(events);

        StartCoroutine(GameManager.Instance.Excute());
    }
}
