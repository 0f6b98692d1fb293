/*
 * Starts the trial scene: it hides and confines the cursor, builds a seven-entry intro script,
 * fades in and runs the script through the game manager. Update polls the ACT_1ST_MISSION flag
 * that the script's SetBool entry sets. The first time the flag is true, the BGM starts and the
 * command panel opens 0.5 s later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trial_GameStartManager : MonoBehaviour
{
    Event_tag[] e; 

    private bool isStart;
    void Start()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Confined;
        isStart = true;
        InitEventData();
        Trial_GameManager.Instance.FadeIn();
        Trial_GameManager.Instance.SetEventData(e);
        Trial_GameManager.Instance.StartEvent();
    }


    // Update is called once per frame
    void Update()
    {
        if (isStart && GameFlagManager.Instance.GetFlag(FLAG_ID.ACT_1ST_MISSION))
        {
            isStart = false;
            SoundManager.Instance.PlayBGM(BGMSoundData.BGM.Tansaku, 0.5f);   //ここでBGMを流し始める
            // Invoke finds OnCommandPanel by name, so this string must match the method name.
            Invoke("OnCommandPanel" , 0.5f);
        }

    }

    private void InitEventData()
    {
        e = new Event_tag[7];

        e[0].SetEvent_Wait(1.5f);    //アイテムボタンを入った状態で始めるので、少し待つ	

        e[1].SetEvent_ShowImage(IMAGE_TYPE.NORMAL, 60);
        e[2].SetEvent_DrawText("この度は、『母と息子の脱出ゲーム』の動作確認版を\nダウンロードして頂き、ありがとうございます。");
        e[3].SetEvent_DrawText("体験版は、動作確認として本編とは無関係な内容の、超短編脱出ゲームをプレイ頂けます。\n\n※　おおまかな操作方法は同様となります。");
        e[4].SetEvent_HideImage(30);
        // This is the flag Update waits for.
        e[5].SetEvent_SetBool(true, FLAG_ID.ACT_1ST_MISSION);
        e[6].SetEvent_Exit();

    }

    private void OnCommandPanel()
    {
        Trial_GameManager.Instance.OnPanel(0);
        Trial_GameManager.Instance.SetActiveItemOpenPanel();
    }
}
