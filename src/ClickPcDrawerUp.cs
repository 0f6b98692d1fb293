/*
 * Opens and closes the upper PC-desk drawer on click, with the same result every time. The steps
 * are the open sound, SetActive on the drawer view, one text line, the close sound, the same
 * SetActive again, and exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickPcDrawerUp : MonoBehaviour, IPointerClickHandler
{
    Event_tag[] e;

    // Start is called before the first frame update
    void Start()
    {
        this.e = new Event_tag[6];
        this.e[0].SetEvent_PlaySe (SESoundData.SE.OpenDrawer);
		this.e[1].SetEvent_SetActive ("BedRoom_PcDeskOpenDrawerUp");
		this.e[2].SetEvent_DrawText ("「何も入ってない」");
		this.e[3].SetEvent_PlaySe (SESoundData.SE.CloseDrawer);
		// This uses the same object name as index 1, so the two must stay matched.
		this.e[4].SetEvent_SetActive ("BedRoom_PcDeskOpenDrawerUp");
		this.e[5].SetEvent_Exit ();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (GameManager.Instance.isPointer == false)
            return;

        Debug.Log("部屋全体のクリック");

        GameManager.Instance.SetEventData(this.e);
        StartCoroutine(GameManager.Instance.Excute());
    }

}
