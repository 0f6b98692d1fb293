/*
 * Central singleton that other scripts reach through Instance. It holds shared game state
 * (location, command mode, current image, event and pointer flags, and the room-movement lock) and
 * forwards requests to its serialized panel, arrow, item, event, fade and return-room managers.
 * Click handlers pass an event list through SetEventData and then run it with Excute or
 * StartEvent. It also switches between the command and text panels, and writes the single-line
 * save file that GameStartManager reads back by field position.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [Header("PanelChanger")]
    [SerializeField] PanelChanger panelChanger;

    [Header("ArrowManager")]
    [SerializeField] ArrowManager arrowManager;

    [Header("CommandPanelManager")]
    [SerializeField] CommandPanelManager cmdPanelManager;

    [Header("TextPanelManager")]
    [SerializeField] TextPanelManager txtPanelManager;

    [Header("ItemPanelManager")]
    [SerializeField] ItemPanelManager itemPanelManager;

    [Header("EventManager")]
    [SerializeField] EventManager eventManager;

    [Header("FadeManager")]
    [SerializeField] FadeManager fadeManager;

    [Header("ReturnRoomManager")]
    [SerializeField] ReturnRoomManager returnRoomManager;

    /// <summary> 自分自身のインスタンス </summary>
    public static GameManager Instance
    {
        get; private set;
    }

    /// <summary> 現在位置 </summary>
    public LOCATE locate { get; set; }

    /// <summary> 現在のコマンド </summary>
    public COMMAND_STATE commandState { get; set; }

    /// <summary> 現在の表示場所 </summary>
    public NOW_IMAGE nowImage { get; set; }

    /// <summary>
    /// While true, Update skips command selection; nothing in this class assigns it.
    /// </summary>
    public bool isEvent { get; set; }

    /// <summary>
    /// Start sets this to false, and each Click handler in this document ignores clicks until it
    /// becomes true.
    /// </summary>
    public bool isPointer { get; set; }

    /// <summary>
    /// アイテムのタブ化により、アイテムを開いているときは操作できないようにするためのフラグ
    /// アイテムを開いているとき・調べているときはfalseにする
    /// </summary>
    public bool isAbleToMoveOtherRoom
    {
        // ClickDoorLock clears this when it opens the keypad view, and ReturnRoom sets it back to
        // true.
        get; set;
    }

    /// <summary>
    /// Keeps the first instance alive across scene loads and destroys any later copy, so Instance
    /// stays on the object whose Awake ran first.
    /// </summary>
    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        isPointer = false;

        isAbleToMoveOtherRoom = true;
    }

    void Update()
    {
        //  イベントの時にはキーを進めるときにコマンドを動かさない
        if (isEvent)
        {
            return;
        }

        // Command selection is polled every frame whenever no event is running.
        cmdPanelManager.CommandSelect();
    }

    /// <summary> イベント開始 </summary>
    public void StartEvent()
    {
        // The coroutine runs on GameManager itself, whereas the text-only click handlers start
        // Excute on their own component.
        StartCoroutine(Excute());
    }

    /// <summary>
    /// Yielding on the EventManager coroutine lets any MonoBehaviour start this with
    /// StartCoroutine. SetEventData must be called first so the manager has the list to run.
    /// </summary>
    public IEnumerator Excute()
    {
        yield return eventManager.Excute();
    }

    /// <summary>
    /// Replaces the list EventManager runs next; each click handler calls this right before
    /// starting execution.
    /// </summary>
    public void SetEventData(Event_tag[] events)
    {
        eventManager.SetEvent(events);
    }

    /// <summary> 右に移動 </summary>
    public void MoveRight()
    {
        panelChanger.OnRightArrow();

        arrowManager.UpdateArrows(locate);
    }

    /// <summary> 左に移動 </summary>
    public void MoveLeft()
    {
        panelChanger.OnLeftArrow();

        arrowManager.UpdateArrows(locate);
    }

    /// <summary> 移動前の背景に戻る </summary>
    public void ReturnRoom()
    {
        // Undoes what ClickDoorLock sets up: hides the image recorded in nowImage, removes the
        // return command, lifts the room-movement lock and restores the 100 spacing that
        // SetCommandsSpace40 narrowed.
        returnRoomManager.DoNotActiveImage(nowImage);

        //  コマンドを戻す
        cmdPanelManager.SetActiveReturnCommand(false);

        //  他の箇所に行けるようフラグを付ける
        isAbleToMoveOtherRoom = true;

        //  マージン
        cmdPanelManager.SetHLGSpace100();
    }

    /// <summary>
    /// 『戻る』コマンドのアクティブ化とコマンドの間隔を40に
    /// </summary>
    public void SetCommandsSpace40()
    {
        cmdPanelManager.SetActiveReturnCommand(true);

        cmdPanelManager.SetHLGSpace40();
    }

    public void SetActiveAllArrows(bool isActive)
    {
        arrowManager.SetActiveAllArrows(isActive);
    }

    /// <summary>
    /// This does not simply reactivate every arrow; it asks ArrowManager to update the arrows for
    /// the current locate.
    /// </summary>
    public void ShowAllArrows()
    {
        arrowManager.UpdateArrows(locate);
    }

    public void OnPanel(int panel)
    {
        // A panel value of 0 works on the command panel and any other value on the text panel. For
        // 0: if the command side's parent panel is already open, a visible text panel is swapped
        // for the command panel and nothing else happens; otherwise the command panel is opened
        // and a visible text panel is hidden. The other branch mirrors this using the text side's
        // parent panel, except that when that parent is open and the command panel is inactive,
        // nothing changes.
        if (panel == 0)
        {
            if (cmdPanelManager.IsParentPanelOpen())
            {
                Debug.Log("1");

                if (txtPanelManager.IsTextPanelActive())
                {
                    txtPanelManager.ReverseActive();

                    cmdPanelManager.ReverseActive();
                }
                return;
            }

            cmdPanelManager.OpenPanel();

            if (txtPanelManager.IsTextPanelActive())
            {
                txtPanelManager.ReverseActive();
            }
        }
        else
        {
            Debug.Log("大元のパネル　" + txtPanelManager.IsParentPanelOpen());
            if (txtPanelManager.IsParentPanelOpen())
            {
                Debug.Log("コマンドパネルがアクティブ？　" + cmdPanelManager.IsCommandPanelActive());
                if (cmdPanelManager.IsCommandPanelActive())
                {
                    Debug.Log("大元のパネルが開いていて、コマンドパネルがアクティブです");
                    cmdPanelManager.ReverseActive();
                    txtPanelManager.ReverseActive();

                    return;
                }
            }
            else
            {
                txtPanelManager.OpenPanel();

                if (cmdPanelManager.IsCommandPanelActive())
                {
                    cmdPanelManager.ReverseActive();
                }
            }
        }
    }

    /// <summary>
    /// どちらかのパネルが開いていて、もう片方のパネルが開いているか否かで実行される処理
    /// 用途　ロードパネル / セーブパネル
    /// </summary>
    public void UpdatePanelActive(int panel)
    {
        // Forces one panel on and the other off: with 0 the text panel goes off and the command
        // panel on, otherwise the reverse. ReverseActive is called only when the state differs, so
        // repeated calls change nothing.
        if (panel == 0)
        {
            if (txtPanelManager.IsTextPanelActive())
            {
                txtPanelManager.ReverseActive();
            }

            if (!cmdPanelManager.IsCommandPanelActive())
            {
                cmdPanelManager.ReverseActive();
            }
        }
        else
        {
            if (cmdPanelManager.IsCommandPanelActive())
            {
                cmdPanelManager.ReverseActive();
            }

            if (!txtPanelManager.IsTextPanelActive())
            {
                txtPanelManager.ReverseActive();
            }
        }
    }

    /// <summary> 大元のパネルが開いているか？ </summary>
    public bool IsParentPanelOpen()
    {
        return txtPanelManager.IsParentPanelOpen();
    }

    public void ClosePanel()
    {
        // Closes whichever panel is active, preferring the command panel; when neither is active,
        // the text panel's Close is still called.
        if (cmdPanelManager.IsCommandPanelActive())
        {
            cmdPanelManager.Close();
        }
        else
        {
            txtPanelManager.Close();
        }
    }


    /// <summary> アイテムパネルの開閉 </summary>
    public void SetItemPanel()
    {
        itemPanelManager.SetPanel();
    }

    /// <summary> 現在選択しているアイテム名を返す </summary>
    public string GetSelectedItemName()
    {
        return itemPanelManager.GetSelectedItemName();
    }

    /// <summary> 選択されているアイテム名が指定の名前と一致するか？ </summary>
    public bool IsMatchItems(ITEM_ID itemId)
    {
        // When nothing is selected, ItemPanelManager compares its placeholder text, which matches
        // no item name, so this returns false.
        return itemPanelManager.IsMatchDictionaryItems(itemId);
    }


    /// <summary> 徐々に画面暗くする </summary>
    public void FadeOut()
    {
        // Both fades pass the same fixed arguments to FadeManager, with null as the last argument.
        fadeManager.DoFadeOut(60f, 1f, null);
    }

    /// <summary> 徐々に画面明るくする </summary>
    public void FadeIn()
    {
        fadeManager.DoFadeIn(60f, 1f, null);
    }


    /// <summary> 現在のデータをファイルに保存する </summary>
    public void Save()
    {
        // Saves to SaveData/data.txt under the process's current working directory. The folder is
        // created first because StreamWriter does not create missing directories.
        string currentDirectoryPath = Directory.GetCurrentDirectory();

        _CreateDirectory(currentDirectoryPath);

        _WriteData(currentDirectoryPath);
    }

    /// <summary> SaveDataフォルダがない場合はフォルダ作成 </summary>
    private void _CreateDirectory(string currentDirectoryPath)
    {
        if (!Directory.Exists(Path.Combine(currentDirectoryPath, "SaveData")))
        {
            Directory.CreateDirectory(Path.Combine(currentDirectoryPath, "SaveData"));
        }
    }

    /// <summary> 1行のデータにして保存する </summary>
    private void _WriteData(string currentDirectoryPath)
    {
        // Opening a StreamWriter on a path overwrites any existing file, so each save replaces the
        // previous one.
        using (StreamWriter w = new StreamWriter(Path.Combine(currentDirectoryPath, "SaveData", "data.txt")))
        {
            // The line is built from four fixed-size sections: 10 header, 50 flag, 10 variable and
            // 5 item fields, 75 in total. GameStartManager reads them back by these exact
            // positions, so these sizes and its DATA_ constants must change together.
            string writeLine = "";

            //===================================================================
            //  ヘッダー
            //===================================================================
            string[] header = new string[10];

            //===================================================================
            //  フラグ
            //===================================================================
            string[] flags = new string[50];

            //===================================================================
            //  変数
            //===================================================================
            string[] variables = new string[10];

            //===================================================================
            //  アイテム
            //===================================================================
            string[] items = new string[5];

            //===================================================================
            //  ヘッダー・フラグ・変数・アイテム欄外は null で埋める
            //===================================================================
            for (int i = 0; i < header.Length; i++)
            {
                // Unused slots are written as the text null, which the loader drops. For example,
                // if 30 flags are returned, flag fields 30 to 49 stay null.
                header[i] = "null";
            }
            for (int i = 0; i < flags.Length; i++)
            {
                flags[i] = "null";
            }
            for (int i = 0; i < variables.Length; i++)
            {
                variables[i] = "null";
            }
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = "null";
            }

            //===================================================================
            //  データ バージョンを配列に格納
            //===================================================================
            header[0] = GameFlagManager.VERSION.ToString();

            //===================================================================
            //  データ 現在位置を配列に格納
            //===================================================================
            header[1] = locate.ToString();

            //===================================================================
            //  データ フラグを配列に格納
            //===================================================================
            string[] getFlags = GameFlagManager.Instance.SaveAllFlags();

            // The copy requires SaveAllFlags to return at most 50 entries; the same limit is 10
            // for variables below.
            for (int i = 0; i < getFlags.Length; i++)
            {
                flags[i] = getFlags[i];
            }

            //===================================================================
            //  データ 変数を配列に格納
            //===================================================================
            string[] getVariables = GameFlagManager.Instance.SaveAllVariables();

            for (int i = 0; i < getVariables.Length; i++)
            {
                variables[i] = getVariables[i];
            }

            //===================================================================
            //  データ アイテムを配列に格納
            //===================================================================
            string[] getItems = itemPanelManager.GetAllHavingItems();

            // GetAllHavingItems returns five entries, so every item slot is overwritten; empty
            // boxes come out as its placeholder text, not as null.
            for (int i = 0; i < getItems.Length; i++)
            {
                items[i] = getItems[i];
            }

            //===================================================================
            //  配列をテキストデータにする
            //===================================================================
            for (int i = 0; i < header.Length; i++)
            {
                writeLine += header[i] + ",";
            }
            for (int i = 0; i < flags.Length; i++)
            {
                writeLine += flags[i] + ",";
            }
            for (int i = 0; i < variables.Length; i++)
            {
                writeLine += variables[i] + ",";
            }
            for (int i = 0; i < items.Length; i++)
            {
                writeLine += items[i];

                // getItems has five entries, so the comma is left out only after the fifth item.
                // Every other field is followed by a comma, and the line has no trailing comma.
                if (i == getItems.Length - 1)
                {
                    continue;
                }

                writeLine += ",";
            }

            //===================================================================
            //  テキストデータに変換した文字列を格納
            //===================================================================
            w.WriteLine(writeLine);

            //===================================================================
            //  テキストを閉じる
            //===================================================================
            w.Close();
        }
    }

    /// <summary> ロードから使われるメソッド </summary>
    //  文字列を LOCATE型に変換し、Locate変数にセットする
    public void LoadLocation(string locationName)
    {
        // Matches the saved enum name. BATHROOM and HALL also move the panel right or left,
        // BEDROOM only sets locate, and any other text leaves locate unchanged.
        if (locationName == LOCATE.BATHROOM.ToString())
        {
            locate = LOCATE.BATHROOM;

            panelChanger.OnRightArrow();
        }
        else if (locationName == LOCATE.BEDROOM.ToString())
        {
            locate = LOCATE.BEDROOM;
        }
        else if (locationName == LOCATE.HALL.ToString())
        {
            locate = LOCATE.HALL;

            panelChanger.OnLeftArrow();
        }
    }

    //  フラグの番号をセットする
    public void LoadGameFlags(string[] flags)
    {
        GameFlagManager.Instance.SetAllFlags(flags);
    }

    //  変数の番号をセットする
    public void LoadGameVariables(string[] variables)
    {
        GameFlagManager.Instance.SetAllVariables(variables);
    }

    //  アイテムの名前をセットする
    public void LoadItems(string[] items)
    {
        // ItemPanelManager resolves each name to a sprite and skips names that are not items, such
        // as the empty-box placeholder.
        itemPanelManager.SetLoadHavingItems(items);
    }
}
