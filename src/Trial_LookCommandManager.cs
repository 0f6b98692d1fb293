/*
 * Shows a monologue that depends on story progress when the look command is chosen. Start builds
 * five fixed event scripts, each ending in an exit step. OnSelectLookCommand counts story flags to
 * pick one script, hands it to Trial_GameManager and starts that manager's Excute coroutine.
 */
using UnityEngine;

public class Trial_LookCommandManager : MonoBehaviour
{
    Event_tag[] e0, e1, e2, e3, e4;

    // Start is called before the first frame update
    void Start()
    {
        e0 = new Event_tag[5];
        e0[0].SetEvent_DrawText("「ここはどこだろう……？」");
        e0[1].SetEvent_DrawText("僕はきょろきょろと辺りを見回した。\n白い部屋だ。きっと夢の中にいるんだろう。");
        e0[2].SetEvent_DrawText("「……部屋から出れば、きっと夢から覚めるだろう。うん」");
        e0[3].SetEvent_DrawText("さて、まずはどうするかな……");
        e0[4].SetEvent_Exit();

        e1 = new Event_tag[3];
        e1[0].SetEvent_DrawText("「とりあえず、暗証番号を一つ手に入れたぞ」");
        e1[1].SetEvent_DrawText("「あと二つ、どこかにあるはずだね」");
        e1[2].SetEvent_Exit();

        e2 = new Event_tag[3];
        e2[0].SetEvent_DrawText("「番号はこれで二つめ……」");
        e2[1].SetEvent_DrawText("「あと一つ、頑張ろう」");
        e2[2].SetEvent_Exit();

        e3 = new Event_tag[4];
        e3[0].SetEvent_DrawText("「これで箱を開ける番号は揃ったね」");
        e3[1].SetEvent_DrawText("「番号は三つ……\n全部で六通りだから、総当たりでもいけるけど……」");
        e3[2].SetEvent_DrawText("「ここは格好よく一発で決めたいよね。さて……？」");
        e3[3].SetEvent_Exit();

        e4 = new Event_tag[2];
        e4[0].SetEvent_DrawText("「これでこの部屋から出られるね」");
        e4[1].SetEvent_Exit();
    }

    public void OnSelectLookCommand()
    {
        int sinkoudo = GetSinkoudo();

        // A progress value of 0 to 3 selects e0 to e3, and any other value, including the 4 forced
        // by the second number, selects e4.
        if(sinkoudo == 0) Trial_GameManager.Instance.SetEventData(e0);
        else if(sinkoudo == 1) Trial_GameManager.Instance.SetEventData(e1);
        else if(sinkoudo == 2) Trial_GameManager.Instance.SetEventData(e2);
        else if(sinkoudo == 3) Trial_GameManager.Instance.SetEventData(e3);
        else Trial_GameManager.Instance.SetEventData(e4);

        // SetEventData runs first so that the coroutine plays the chosen script.
        StartCoroutine(Trial_GameManager.Instance.Excute());
    }

    int GetSinkoudo()
    {
        // Each of the next three flags adds one. For example, holding the first number and the
        // battery gives 2 and picks e2.
        int kousinSuu = 0;
        if(GameFlagManager.Instance.GetFlag(FLAG_ID.GET_1ST_NUMBER)) kousinSuu++;
        if (GameFlagManager.Instance.GetFlag(FLAG_ID.BEDROOM_GET_BATTERY)) kousinSuu++;
        if (GameFlagManager.Instance.GetFlag(FLAG_ID.BEDROOM_GET_DRIVER)) kousinSuu++;
        // Overrides the count: once this flag is set, the result is 4 whatever the other flags
        // are.
        if (GameFlagManager.Instance.GetFlag(FLAG_ID.GET_2ND_NUMBER)) kousinSuu = 4;
        return kousinSuu;
    }
}
