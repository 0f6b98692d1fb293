/// <summary>
/// Declares the named constants the game scripts share: command-menu states, comparison and
/// assignment kinds, scene images, locations, character expressions, items, story flags,
/// event-script steps and counters. Members get implicit values counting up from 0 in declaration
/// order, so any script that casts them to int depends on that order.
/// </summary>
public enum COMMAND_STATE
{
    SELECT,
    /// <summary>
    /// Trial_ItemPanelManager accepts item clicks only in this state, and Trial_TextPanelManager
    /// sets the state back to SELECT after a Space press.
    /// </summary>
    POINTER,
    RETURN,
    LOOK,
    TALK,
    SAVE,
    EVENT,
}

public enum COMPARE_TYPE
{
    IF_EQUAL, //同じだったら実行
    IF_NOT_EQUAL, //同じじゃなかったら実行
    IF_GREATER, //大きかったら実行
    IF_GREATER_EQUAL, //大きいか同じだったら実行
    IF_LESS, //小さかったら実行
    IF_LESS_EQUAL  //小さいか同じだったら実行    
}


public enum NOW_IMAGE
{
    BEDROOM_TVDESC,
    BEDROOM_PCDESC,
    BEDROOM_CORNER,
    HALL_INPUT,
    NONE
}


public enum LOCATE
{
    BEDROOM,
    BATHROOM,
    HALL,
}

public enum IMAGE_TYPE
{
    NORMAL,
    SAD,
    SHY1,
    SHY1B,
    SHY1C,
    SHY2,
    SMILE,
    THINK,
    IMAGE_MAX,
}

//アイテムイベントで追加
public enum ITEM_ID
{
    /// <summary>
    /// Trial_ItemPanelManager casts these values to index its itemName array, so this order must
    /// match that array: BATTLEY is 0 and maps to the first name, LETTER is 7 and maps to the last.
    /// </summary>
    BATTLEY,
    CABLE,
    CONTROLLER,
    CUTTER,
    DRIVER,
    HUMMER,
    KEY,
    LETTER,
}

public enum FLAG_ID
{
    /// <summary>
    /// These values are passed to GameFlagManager.SetFlag and GetFlag, and the item panel maps item
    /// positions to the CURRENT_SELECTED_ITEM_* members through its own array.
    /// </summary>
    GET_1ST_NUMBER,
    GET_2ND_NUMBER,
    GET_3RD_NUMBER,
    GET_4TH_NUMBER,
    ACT_1ST_MISSION,
    ACT_2ND_MISSION,
    ACT_3RD_MISSION,
    ACT_4TH_MISSION,
    ACT_5TH_MISSION,
    BEDROOM_CHECK_DRAWER_MORE_THAN_THREETIME, //引き出し、または机に三回行く
    CURRENT_SELECTED_ITEM_HAMMER, //今選択中のアイテム
    BEDROOM_GET_HAMMER,
    CURRENT_SELECTED_ITEM_DRIVER,
    BEDROOM_GET_DRIVER,
    CURRENT_SELECTED_ITEM_CABLE,
    BEDROOM_GET_CABLE,
    BEDROOM_TURNON_DESKTOP, //デスクトップに移動したかどうか
    BEDROOM_INPUT_PASSTYPE_WRONG, //間違ったパスワードを押しているか
    BEDROOM_INPUT_PASSTYPE_CORRECT_FALSE, //正しいパスを3つ打ち込んで無いのに判定が飛ぶ
    BEDROOM_INPUT_PASSTYPE_CORRECT_TRUE, //正しいパスを、すべて打ち込んで判定が飛ぶ
    BEDROOM_GET_KEY, //鍵を持ったら
    CURRENT_SELECTED_ITEM_KEY,
    BEDROOM_GET_BATTERY,
    CURRENT_SELECTED_ITEM_BATTERY,
    BEDROOM_GET_CONTROLLER,
    CURRENT_SELECTED_ITEM_CONTROLLER,
    BEDROOM_SET_BATTRY_ON_CONTROLLER, //リモコンに電池をセットした

    BATHROOM_TURN_OFF_THE_LIGHT, //洗面所の電気を消した
    BATHROOM_MOVE_MAT,

    BATHROOM_CORRECT_DRAWER_OPEN, //正しい引き出しを開けた


    BATHROOM_GET_CUTTER,
    CURRENT_SELECTED_ITEM_CUTTER,


    HALL_CHECK_THE_BROKENWALL, //壊れた壁を見たかどうか

    RELEASE_GALLERY, //ギャラリーを開放する

    //これ以上の値を参照しているところは無いので下に追加してください
    END_PROLOGUE,
    NELL_SPEAKED,
    /// <summary>
    /// Because it is last, its integer value equals the number of members above it, so new flags go
    /// before it to keep that count.
    /// </summary>
    FLAG_MAX,
}

public enum SET_VARIABLE_TYPE
{
    ADD,
    SUB,
    ASSIGN
}


public enum EVENT_TYPE
{
    EVENT_EXIT, //イベントの終了
    SHOW_IMAGE, //画像表示
    HIDE_IMAGE, //画像非表示
    DRAW_TEXT, //テキスト描画
    SET_ACTIVE, //GameObject.SetActive()に相当
    PLAY_SE, //SE再生
    GAIN_ITEM, //アイテム入手
    LOSE_ITEM, //アイテム喪失
    GOTO, //ラベル付きイベント場所にジャンプ
    SET_LABEL, //ラベルを作成
    IF_SKIP_BOOL, //bool型変数で判定して実行するかスキップするか
    IF_SKIP_VARIABLE, //int変数で判定して実行するかスキップするか
    SET_BOOL, //bool型変数に設定
    SET_VARIABLE, //int型変数に設定
    FADE_OUT, //フェードアウトする
    FADE_IN, //フェードインする
    WAIT, //指定フレームだけ待つ
    STOP_BGM, //BGMを止める
    EVENT_END,
    EVENT_MAX,
}

public enum VARIABLE_ID
{

    CHECK_COUNT_BEDROOM_DRAWERDOWN, //寝室の引き出しを何回確認したか
    CHECK_COUNT_BATHROOM_DRAWER_RED,
    CHECK_COUNT_BATHROOM_DRAWER_GREEN,
    CHECK_COUNT_BATHROOM_DRAWER_BLUE, 
}
