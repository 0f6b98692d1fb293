/*
 * Holds one step of an event script as a value type: an EVENT_TYPE plus general fields whose
 * meaning depends on the type. Each SetEvent_ method sets the type and only the fields that type
 * uses, so scripts are built by calling them on elements of an Event_tag array. A script reads top
 * to bottom, with GOTO, SET_LABEL and the IF_SKIP types giving branches.
 */
using UnityEngine;

/// <summary>
/// Being a struct, array elements start zero-initialised, and calling a setter on e[i] changes that
/// element in place; calling it on a copy taken into a local variable would not change the array.
/// </summary>
public struct Event_tag
{
    public EVENT_TYPE type;
    public string msg;
    /// <summary>
    /// param1 holds an id cast to int (image, sound, item, flag or variable); param2 holds a time
    /// or comparison and variable-mode enum; param3 and param4 hold float times.
    /// </summary>
    public int param1;
    public int param2;
    public float param3;
    public float param4;
    //　イベント管理用情報
    public string info;

    //　デバッグ情報（生成インデックス、イベントタイプ）をセット
    public void SET_DEBUG_INFO(int no) { info = "生成番号： " + no.ToString() + " , イベントタイプ： " + type.ToString(); }
    //　デバッグ情報（生成インデックス、イベントタイプ）をログに吐き出し
    public void PRINT_DEBUG_INFO() { Debug.Log(info); }

    //　イベントを終了させます
    public void SetEvent_Exit()
    {
        type = EVENT_TYPE.EVENT_EXIT;
    }

    //　画像を指定した時間をかけて表示する（画像はCharacterPanelManagerのエディターセットを参照。これもシーンごとにエディター上で調整してください）
    public void SetEvent_ShowImage(IMAGE_TYPE imageType, int time)
    {
        type = EVENT_TYPE.SHOW_IMAGE;
        // Stored as an int so it can go back through IntToIMAGE_TYPE to index
        // CharacterPanelManager's sprites.
        param1 = (int)imageType;
        param2 = time;
    }

    //　指定した時間をかけて画像を非表示にする
    public void SetEvent_HideImage(int time)
    {
        type = EVENT_TYPE.HIDE_IMAGE;
        //　param2：何秒かけてか
        param2 = time;
    }

    //　指定したメッセージを表示する
    public void SetEvent_DrawText(string text)
    {
        type = EVENT_TYPE.DRAW_TEXT;
        msg = text;     //　描画するテキスト
    }

    //　指定したゲームオブジェクトをオンにする
    public void SetEvent_SetActive(string objectName)
    {
        type = EVENT_TYPE.SET_ACTIVE;
        msg = objectName;   //　セットする名前
    }

    //　指定したSEを再生する
    public void SetEvent_PlaySe(SESoundData.SE playSe)
    {
        type = EVENT_TYPE.PLAY_SE;
        param1 = (int)playSe;
    }

    //　指定したアイテムを入手する
    //　より深く知ろうとしたいならGameManager.csの80行目以降とItem.csを参考にしてみるといいかも。（メソッド名だけ見ても「ん……？」ってなると思うので）
    public void SetEvent_GainItem(ITEM_ID itemId)
    {
        type = EVENT_TYPE.GAIN_ITEM;
        param1 = (int)itemId;
    }

    //　指定したアイテムを失う
    //　アイテムの入手と同じ。
    public void SetEvent_LoseItem(ITEM_ID itemId)
    {
        type = EVENT_TYPE.LOSE_ITEM;
        param1 = (int)itemId;
    }

    //　指定したラベル名にジャンプする（分岐したいときはこの手法も使えます）
    //　　イベントでの分岐手法　=>　①分岐先の最初のラベル名を決める => ②イベントに GOTO（ラベル名） => ③分岐先のイベントが始まるプロセスに SET_LABEL を作り、ラベル名を書く
    //　分岐の例 => BedRoom/ClickTvDrawerDown.cs
    public void SetEvent_GoTo(string labelName)
    {
        type = EVENT_TYPE.GOTO;
        // GOTO and SET_LABEL both keep the label in msg, so a jump matches a label only when the
        // strings are identical.
        msg = labelName;
    }

    //　指定したタグで移動し、そこに居座る
    public void SetEvent_SetLabel(string labelName)
    {
        type = EVENT_TYPE.SET_LABEL;
        msg = labelName;
    }

    //　boolフラグを処理し、その値がはじめの条件と一致していないなら以下のコードをとばし、一致者を探して回る（条件と一致したときにその行だけはやるよ）
    //　変数もあるよ。
    public void SetEvent_IfSkipBool(FLAG_ID flagId, COMPARE_TYPE compareType)
    {
        type = EVENT_TYPE.IF_SKIP_BOOL;
        param1 = (int)flagId;   //　判定したいID →  flagId
        // Both enums are stored as ints, so the enum order must not change between building a
        // script and running it.
        param2 = (int)compareType;  //　どういう判定方法？→ compareType
    }

    //　変数を処理できる唯一のメソッド（メッセージボックスに変数を入れるのも許さない）
    public void SetEvent_IfSkipVariable(int val, VARIABLE_ID variableId, COMPARE_TYPE compareType)
    {
        type = EVENT_TYPE.IF_SKIP_VARIABLE;
        // The number is kept as text in msg, e.g. val 5 becomes "5".
        msg = val.ToString();
        param1 = (int)variableId;
        param2 = (int)compareType;
    }

    //　変数やboolに値を設定できる
    public void SetEvent_SetBool(bool boolType, FLAG_ID flagId)
    {
        type = EVENT_TYPE.SET_BOOL;
        // bool.ToString gives "True" or "False", so msg holds one of those two strings.
        msg = boolType.ToString();
        param1 = (int)flagId;
    }
    public void SetEvent_SetVariable(int val, VARIABLE_ID variableId, SET_VARIABLE_TYPE variableType)
    {
        type = EVENT_TYPE.SET_VARIABLE;
        msg = val.ToString();
        param1 = (int)variableId;
        param2 = (int)variableType;
    }

    //　一息に画像を消します
    public void SetEvent_FadeOut()
    {
        type = EVENT_TYPE.FADE_OUT;
    }
    public void SetEvent_FadeIn()
    {
        type = EVENT_TYPE.FADE_IN;
    }

    //　指定した時間イベントを動かさないようにできる
    public void SetEvent_Wait(float time)
    {
        type = EVENT_TYPE.WAIT;
        // Only param3 is set; the other fields keep whatever the element held before.
        param3 = time;
    }

    //　BGMを停止してくれる。
    //　少し待った後に停止してくれたり、フェードアウトもおしゃれに消してくれるよ。
    public void SetEvent_StopBgm(float startTime = 0, float fadeTime = 0)
    {
        // With the defaults, both times are 0.
        type = EVENT_TYPE.STOP_BGM;
        param3 = startTime;     //　何秒待って消すか
        param4 = fadeTime;      //　消えるまで何秒かけるか
    }
}
