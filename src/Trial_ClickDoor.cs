/*
 * Runs the door's click script in pointer mode. The script branches on CURRENT_SELECTED_ITEM_KEY
 * to either the locked message or the unlock sequence. The unlock sequence ends by setting
 * BEDROOM_CHECK_DRAWER_MORE_THAN_THREETIME. Update polls that flag every frame to hand control to
 * the ending.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Trial_ClickDoor : MonoBehaviour, IPointerClickHandler
{
    // イベントを格納する配列
    Event_tag[] e;

    // Start is called before the first frame update
    void Start()
    {
        e = new Event_tag[17];

        e[0].SetEvent_IfSkipBool(FLAG_ID.CURRENT_SELECTED_ITEM_KEY, COMPARE_TYPE.IF_EQUAL);
        e[1].SetEvent_GoTo("SelectedKey");
        e[2].SetEvent_PlaySe(SESoundData.SE.Doorknob);
        e[3].SetEvent_DrawText("鍵がかかっている。");
        e[4].SetEvent_DrawText("「鍵を見つけないと……」");
        e[5].SetEvent_Exit();

        e[6].SetEvent_SetLabel("SelectedKey");
        e[7].SetEvent_PlaySe(SESoundData.SE.DoorLock);
        e[8].SetEvent_DrawText("「開いた！」");
        e[9].SetEvent_PlaySe(SESoundData.SE.OpenDoor);
        e[10].SetEvent_FadeOut();
        // Stops the music during the fade, before the closing lines of text.
        e[11].SetEvent_StopBgm(0f, 120f);

        e[12].SetEvent_DrawText("扉を抜けると、僕の意識は徐々に薄れていった。");
        e[13].SetEvent_DrawText("『変な夢だったなあ』\nぼんやりとする頭で、僕はそう思った……");
        e[14].SetEvent_Wait(0.5f);
        e[15].SetEvent_SetBool(true, FLAG_ID.BEDROOM_CHECK_DRAWER_MORE_THAN_THREETIME);
        e[16].SetEvent_Exit();
    }

    // オブジェクトがクリックされたら呼ばれるメソッド
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!Trial_GameManager.Instance.isPointer) return;

        Debug.Log("部屋全体のクリック");

        Trial_GameManager.Instance.SetEventData(e);
        Trial_GameManager.Instance.StartEvent();
    }

    // Update is called once per frame
    void Update()
    {
        // Clearing the flag first makes this block run only once, even though Update keeps
        // polling.
        if(GameFlagManager.Instance.GetFlag(FLAG_ID.BEDROOM_CHECK_DRAWER_MORE_THAN_THREETIME))
        {
            GameFlagManager.Instance.SetFlag(FLAG_ID.BEDROOM_CHECK_DRAWER_MORE_THAN_THREETIME, false);
            // The game is put into event mode right away, so nothing else reacts during the
            // one-second wait.
            Trial_GameManager.Instance.isEvent = true;
            Trial_GameManager.Instance.SetEventMode();
            Debug.Log("Invokeに入りました");
            // Invoke finds Ending by its name string, so renaming that method stops the ending
            // from running without any compile error.
            Invoke("Ending", 1.0f);
        }
    }

    void Ending()
    {
        Debug.Log("パネルを移動します");
        Trial_GameManager.Instance.MovePanel();
        Trial_GameManager.Instance.FadeIn();
        // The panel moves and the fade-in starts before the movie, so the movie plays in the moved
        // view.
        Trial_GameManager.Instance.PlayMovie();
    }
}
