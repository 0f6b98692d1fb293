/*
 * Runs a three-digit combination keypad. Each digit is a 0–9 counter that the up and down buttons
 * change and that a matching Text shows. Start builds three event scripts once. Judge hands
 * Trial_GameManager the success script when the digits read 7, 2, 4, and the failure script
 * otherwise. Return zeroes every digit first and then hands over the back script. The public
 * handlers do no range check, so each index passed in must be 0, 1 or 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trial_BoxKeyManager : MonoBehaviour
{
    [Header("InputKeyImage")]
    [SerializeField]
    private Text[] inputTexts;

    /// <summary>
    /// The current digit for each column, kept between 0 and 9 by CountUp and CountDown.
    /// </summary>
    private int[] counts = new int[3];

    //押した時イベントだす。
    Event_tag[] e;
    Event_tag[] e2;
    Event_tag[] e3;


    // Start is called before the first frame update
    void Start()
    {
        //戻る
        e = new Event_tag[2];

        e[0].SetEvent_SetActive("PushNumberPanel");
        e[1].SetEvent_Exit();

        //成功時
        e2 = new Event_tag[11];
        e2[0].SetEvent_SetActive("PushNumberPanel");
        e2[1].SetEvent_SetActive("Box_Open");
        e2[2].SetEvent_SetActive("Box_Close");
        e2[3].SetEvent_PlaySe(SESoundData.SE.DoorLock);
        e2[4].SetEvent_DrawText("「開いた！」");
        e2[5].SetEvent_PlaySe(SESoundData.SE.GetKeyPoint);
        e2[6].SetEvent_SetBool(true, FLAG_ID.GET_2ND_NUMBER);
        e2[7].SetEvent_GainItem(ITEM_ID.KEY);
        e2[8].SetEvent_SetActive("Box_Open");
        e2[9].SetEvent_SetActive("Box_Close");
        e2[10].SetEvent_Exit();


        //失敗時
        e3 = new Event_tag[2];
        e3[0].SetEvent_DrawText("「うーん、番号が違うみたいだ」");
        e3[1].SetEvent_Exit();
    }

    //上キーが押された。
    public void OnKeyUpCount(int no)
    {
        SoundManager.Instance.PlaySE(SESoundData.SE.PushButtonNumber);
        CountUp(no);
        DrawNumber(no);
    }

    //下キーが押された
    public void OnKeyDonwCount(int no)
    {
        SoundManager.Instance.PlaySE(SESoundData.SE.PushButtonNumber);
        CountDown(no);
        DrawNumber(no);
    }

    //戻るボタンが押された。
    public void OnReturn()
    {
        // Clearing comes first, so the keypad next shows 0 0 0 rather than the last attempt.
        AllClear();

        //戻る
        Trial_GameManager.Instance.SetEventData(e);
        Trial_GameManager.Instance.StartEvent();
    }

    //判定ボタンが押された。
    public void OnJudge()
    {
        // Judging does not clear the digits, so after a wrong guess the player keeps the previous
        // entry.
        if (isCorrect())
        {
            //成功
            Trial_GameManager.Instance.SetEventData(e2);
            Trial_GameManager.Instance.StartEvent();
        }
        else
        {
            //失敗
            Trial_GameManager.Instance.SetEventData(e3);
            Trial_GameManager.Instance.StartEvent();
        }
    }


    //番号が一致したか。
    private bool isCorrect()
    {
        if (counts[0] != 7) return false;
        if (counts[1] != 2) return false;
        if (counts[2] != 4) return false;

        return true;
    }

    //カウントアップ
    private void CountUp(int no)
    {
        counts[no]++;
        // Wraps upward: 9 becomes 10, and 10 % 10 gives 0.
        counts[no] %= 10;
    }


    //カウントダウン
    private void CountDown(int no)
    {
        counts[no]--;

        // Wraps downward: 0 becomes -1, which is replaced by 9. The modulo used in CountUp would
        // not do this, because C# % keeps the sign and -1 % 10 is -1.
        if (counts[no] < 0) counts[no] = 9;
    }

    //入力番号描画
    private void DrawNumber(int no)
    {
        inputTexts[no].text = counts[no].ToString();
    }

    //0クリア。
    private void AllClear()
    {
        for (int i = 0; i < counts.Length; i++)
        {
            counts[i] = 0;
            inputTexts[i].text = "0";
        }
    }
}
