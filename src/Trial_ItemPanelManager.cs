/*
 * Keeps a five-slot inventory and the item panel that shows it. Each slot has three parallel
 * pieces of state: a name in dictionaryItems, a sprite in itemImages and an occupied bool in
 * itemBox. SetItem fills all three together, and Combine and DeleteItem clear them together.
 * Clicking a slot works only while the game is in pointer mode; it moves the selection and mirrors
 * it into one CURRENT_SELECTED_ITEM_* flag in GameFlagManager. The itemName table links slot
 * names, ITEM_ID values and those flags.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

//itemPanel周りのゲームオブジェクトを制御する

public class Trial_ItemPanelManager : MonoBehaviour
{
    //アニメーション
    [Header("ItemPanelAnimation")]
    [SerializeField] CommandPanelAnimation panelAnimation;

    [Header("ItemOpenPanel")]
    [SerializeField] GameObject itemOpenPanel;

    [Header("ItemImages")]
    [SerializeField] Image[] itemImages;

    [Header("SelectedText")]
    [SerializeField] GameObject[] selectedTextObjects;


    [Header("デバッグ用　現在選択中のアイテムテキスト")]
    [SerializeField] Text forDebugText;

    /// <summary>
    /// Maps a slot index to an item name, and a slot has an entry only while it holds an item. Add
    /// throws on a duplicate key, so a slot must be cleared here before it is filled again.
    /// </summary>
    Dictionary<int, string> dictionaryItems = new Dictionary<int, string>();
    Dictionary<string, string> dictionaryItemImagePath = new Dictionary<string, string>();

    /// <summary>
    /// Holds one occupied flag per slot. The initializer can read the static ITEM_MAX because
    /// static fields are set before any instance is built.
    /// </summary>
    bool[] itemBox = new bool[ITEM_MAX];

    /// <summary>
    /// Indexed by ITEM_ID, so it must follow that enum's order: (int)ITEM_ID.CONTROLLER is 2 and
    /// gives リモコン.
    /// </summary>
    readonly string[] itemName = { "電池", "電源ケーブル", "リモコン", "カッター", "ドライバー", "ハンマー", "カギ", "手紙" };
    /// <summary>
    /// Indexed by position in itemName, so it uses the same order. It has seven entries, so the
    /// eighth name, 手紙 at index 7, has no flag and the length check in _SetCurrentSelectedItemFlag
    /// skips it.
    /// </summary>
    readonly FLAG_ID[] itemTypeId = { FLAG_ID.CURRENT_SELECTED_ITEM_BATTERY, FLAG_ID.CURRENT_SELECTED_ITEM_CABLE, FLAG_ID.CURRENT_SELECTED_ITEM_CONTROLLER,
                                        FLAG_ID.CURRENT_SELECTED_ITEM_CUTTER, FLAG_ID.CURRENT_SELECTED_ITEM_DRIVER, FLAG_ID.CURRENT_SELECTED_ITEM_HAMMER, FLAG_ID.CURRENT_SELECTED_ITEM_KEY };

    //デバッグ用　今選択中のアイテムid
    public int selectedItemNo { get; private set; }

    /// <summary>
    /// Sets the number of slots. itemImages and selectedTextObjects are indexed by slot, so they
    /// need at least this many elements.
    /// </summary>
    static readonly int ITEM_MAX = 5;

    //ゲームスタート時に一度呼ばれる
    void Start()
    {
        //選択中のアイテム番号をリセットする
        selectedItemNo = -1;


        //画像のパスを用意
        //辞書型で画像ファイルを探す
        dictionaryItemImagePath.Add("電池", "battery");
        dictionaryItemImagePath.Add("電源ケーブル", "cable");
        dictionaryItemImagePath.Add("リモコン", "controller");
        dictionaryItemImagePath.Add("カッター", "cutter");
        dictionaryItemImagePath.Add("ドライバー", "driver");
        dictionaryItemImagePath.Add("ハンマー", "hammer");
        dictionaryItemImagePath.Add("カギ", "key");
        dictionaryItemImagePath.Add("手紙", "letter");
    }


    /// <summary>
    /// itemPanelの開閉を切り替える
    /// </summary>
    public void SetPanel()
    {
        if (!panelAnimation.IsOpen)
        {
            OpenPanel();
        }
        else
        {
            ClosePanel();
        }
    }


    /// <summary>
    /// itemPanelを開く
    /// </summary>
    public void OpenPanel()
    {
        // The open button stays hidden while the panel is open and comes back only through the
        // delayed call in ClosePanel.
        _HideOpenPanelCommand();
        panelAnimation.Open();
    }


    /// <summary>
    /// ItemPanelを閉じる
    /// </summary>
    public void ClosePanel()
    {
        panelAnimation.Close();
        //閉じたら0.5秒後に可視化する
        Invoke(nameof(_ShowOpenPanelCommand), 0.5f);
    }


    /// <summary>
    /// アイテムの名前、画像、ボックスに応じたidをアイテムボックスと辞書型変数に格納する
    /// </summary>
    /// <param name="name">アイテムの名前</param>
    /// <param name="image">アイテムの画像</param>
    public void SetItem(string name, Sprite image)
    {
        //空のボックスを探す
        int boxId = _SearchBox();

        // A free slot is required here: when all five are full, _SearchBox returns -1 and both
        // calls below receive -1 as the slot.
        SetItemToDictionary(name, boxId);
        SetItemToBox(image, boxId);
    }


    /// <summary>
    /// 辞書型変数にアイテムの名前をevidを紐づけて、配列に登録する
    /// </summary>
    /// <param name="name">アイテムの名前</param>
    /// <param name="boxId">イベントデータにつける固有のID</param>
    public void SetItemToDictionary(string name, int boxId)
    {
        dictionaryItems.Add(boxId, name);
    }


    /// <summary>
    /// アイテムボックスにアイテムを格納する
    /// </summary>
    /// <param name="image">アイテムの画像</param>
    /// <param name="boxId">格納するアイテムボックスのid</param>
    public void SetItemToBox(Sprite image, int boxId)
    {
        // Setting the sprite and the occupied flag together keeps GetItemNameFromItemBox and
        // _SearchBox in agreement.
        itemImages[boxId].sprite = image;
        itemBox[boxId] = true;
    }


    /// <summary>
    /// 現在選択中のアイテム名を取得する
    /// </summary>
    /// <returns></returns>
    public string GetSelectedItemName()
    {
        // Checked first so that -1 never reaches the dictionary lookup. A selection that points at
        // an emptied slot falls to the second branch.
        if (selectedItemNo == -1)
        {
            return "現在アイテムは選択していません";
        }
        else if(!dictionaryItems.ContainsKey(selectedItemNo))
        {
            return "アイテムがありません";
        }
        else
        {
            return dictionaryItems[selectedItemNo];
        }
    }


    /// <summary>
    /// アイテムボックスのインデックスからアイテム名を取得する
    /// </summary>
    /// <returns></returns>
    public string GetItemNameFromItemBox(int boxId)
    {
        // Both checks return the same text, so a slot counts as filled only when the bool and the
        // dictionary entry agree.
        if(!itemBox[boxId])
        {
            return "アイテムがありません";
        }
        else if(!dictionaryItems.ContainsKey(boxId))
        {
            return "アイテムがありません";
        }
        else
        {
            return dictionaryItems[boxId];
        }
    }


    /// <summary>
    /// アイテム名をインデックスに変換する
    /// </summary>
    /// <returns></returns>
    public int ItemNameToInt(string name)
    {
        // A linear search over the eight names: カッター gives 3, the int value of ITEM_ID.CUTTER. Any
        // other text, such as the messages from GetSelectedItemName, gives -1.
        for(int i = 0; i < itemName.Length; i++)
        {
            if(itemName[i] == name)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// 辞書のアイテムが一致してるかどうか
    /// </summary>
    /// <param name="needItemType">必要なアイテムid</param>
    public bool IsMatchDictionaryItems(ITEM_ID needItemType)
    {
        //dictionaryItemsを参照し、現在のアイテムが必要なアイテムと一致しているのか返す
        string currentSelectedItemName = GetSelectedItemName();
        // The comparison is by name, so with no selection the message text is compared and the
        // result is false.
        string needItemName = itemName[(int)needItemType];
        return currentSelectedItemName == needItemName;
    }


    /// <summary>
    /// 選択時の名前表示を消す
    /// </summary>
    public void ClearSelectedText()
    {
        // Hides every label, so after OnClickItem shows its own label at most one is visible.
        foreach(GameObject textObject in selectedTextObjects)
        {
            textObject.SetActive(false);
        }
    }


    /// <summary>
    /// アイテムボックスから空のボックスを探し、indexを返す
    /// </summary>
    /// <returns></returns>
    int _SearchBox()
    {
        //とりま空のボックスが見つからなかったら、-1を返す
        for(int i = 0; i < ITEM_MAX; i++)
        {
            // The lowest free index wins: with slots 0 and 1 filled, a new item goes to 2 even if
            // 3 is also free.
            if(itemBox[i] == false)
            {
                return i;
            }
        }

        //fail safe
        return -1;
    }


    /// <summary>
    /// アイテムをクリックしたときの処理
    /// </summary>
    /// <param name="buttonNo">押されたボタンごとに割り振ったid</param>
    public void OnClickItem(int buttonNo)
    {
        //ポインター選択するまで、何も処理しない
        if(!_IsAbleToClickItem())
        {
            return;
        }

        //すでに別のアイテムを選択していたら
        if (selectedItemNo != -1)
        {
            //falseにする 
            _SetCurrentSelectedItemFlag(false);
        }

        // The old flag was cleared before this assignment, because afterwards the old name can no
        // longer be looked up through selectedItemNo.
        selectedItemNo = buttonNo;
        Debug.Log($"選択したアイテム番号は {selectedItemNo}");
        Debug.Log($"選択したアイテム名は {GetSelectedItemName()}");

        ClearSelectedText();

        //アイテムボックスを確認し、アイテムが存在していたら
        if (itemBox[buttonNo])
        {
            //trueにする 
            _SetCurrentSelectedItemFlag(true);

            //アイテム名の表示
            selectedTextObjects[buttonNo].SetActive(true);
        }

        ForDebug_PrintText();
    }


    /// <summary>
    /// 現在選択中のアイテムのフラグを、引数のbool値にする
    /// </summary>
    /// <param name="setBool"></param>
    void _SetCurrentSelectedItemFlag(bool setBool)
    {
        // The flag is found by name: slot to name through dictionaryItems, name to position in
        // itemName, then position to itemTypeId. For example, a slot holding ドライバー gives position
        // 4 and CURRENT_SELECTED_ITEM_DRIVER.
        string itemName = GetSelectedItemName();
        int currentSelectedItemNo = ItemNameToInt(itemName);

        // Skips the -1 from an empty or unknown selection, and also the letter, whose position 7
        // is past the seven flags.
        if (currentSelectedItemNo != -1 && currentSelectedItemNo < itemTypeId.Length)
        {
            Debug.Log($"currentSelectedItemNo = {currentSelectedItemNo}");
            GameFlagManager.Instance.SetFlag(itemTypeId[currentSelectedItemNo], setBool);
        }
    }


    void ForDebug_PrintText()
    {
        string selectedItem = GetSelectedItemName();
    }


    /// <summary>
    /// アイテム同士を組み合わせる
    /// </summary>
    /// <param name="buttonNo"></param>
    public void Combine(int buttonNo)
    {
        // Both values are slot indices that are turned into names. Only a controller and battery
        // pair, in either order, changes anything.
        string selectedItemName = GetItemNameFromItemBox(selectedItemNo);
        string clickedItemName = GetItemNameFromItemBox(buttonNo);

        //リモコンと電池だったら
        //選択中のアイテムか今クリックしたアイテムのどちらかがリモコンで、かつ、どちらかが電池ならば
        if ((selectedItemName == itemName[(int)ITEM_ID.CONTROLLER] && clickedItemName == itemName[(int)ITEM_ID.BATTLEY]) 
            || (selectedItemName == itemName[(int)ITEM_ID.BATTLEY] && clickedItemName == itemName[(int)ITEM_ID.CONTROLLER]))
        {
            int deleteItemBoxId, selectingItemBoxId;
            // Runs while selectedItemNo still names the old selection, before the selection is
            // moved below.
            _SetCurrentSelectedItemFlag(false);

            //選択中のアイテムがリモコンだったとき
            if (selectedItemName == itemName[(int)ITEM_ID.CONTROLLER])
            {
                // Whichever item was clicked first, the battery's slot is emptied and the
                // controller's slot becomes the selection.
                deleteItemBoxId = buttonNo;
                selectingItemBoxId = selectedItemNo;
            }
            else
            {
                deleteItemBoxId = selectedItemNo;
                selectingItemBoxId = buttonNo;
            }

            //電池削除
            dictionaryItems.Remove(deleteItemBoxId);
            itemBox[deleteItemBoxId] = false;

            //アイテムボックスからも削除
            itemImages[deleteItemBoxId].sprite = null;


            //選択のハイライトを削除
            selectedTextObjects[deleteItemBoxId].SetActive(false);

            //アイテム名表示
            selectedItemNo = selectingItemBoxId;
            // Resolves the flag again from the new selection, so CURRENT_SELECTED_ITEM_CONTROLLER
            // ends up true.
            _SetCurrentSelectedItemFlag(true);
            selectedTextObjects[selectingItemBoxId].SetActive(true);
        }
    }


    /// <summary>
    /// アイテムを失う処理
    /// </summary>
    /// <param name="id"></param>
    public void LoseItem(ITEM_ID id)
    {
        // When the item is found, _HasItem also drops the current selection, even if a different
        // item was selected.
        int no = _HasItem(id);

        //持っていなかったら
        if(no == -1)
        {
            //終了
            return;
        }

        DeleteItem(no);
    }


    /// <summary>
    /// インベントリに指定したアイテムが存在するか探し、idを返す
    /// </summary>
    /// <param name="id">探したいアイテムのid</param>
    /// <returns>見つからなかったら-1</returns>
    int _HasItem(ITEM_ID id)
    {
        //Dictionary型のitemsにアイテムがあるかどうか探す
        string itemName = this.itemName[(int)id];
        // Only the first slot holding the item is returned. Finding it also clears the selection,
        // its flag and its name label as a side effect.
        for (int i = 0; i < ITEM_MAX; i++)
        {
            if (dictionaryItems.TryGetValue(i, out string boxItemName) && itemName == boxItemName)
            {
                //ついでに今選択しているアイテムidを-1にする
                _SetCurrentSelectedItemFlag(false);
                ClearSelectedText();
                selectedItemNo = -1;

                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// アイテムを削除する処理
    /// </summary>
    /// <param name="no">削除するアイテムのid</param>
    void DeleteItem(int no)
    {
        // The name, the sprite and the occupied flag are cleared, so the slot can be filled again.
        dictionaryItems.Remove(no);
        itemImages[no].sprite = null;
        itemBox[no] = false;
    }


    /// <summary>
    /// アイテムボックスを探索し、すべてのアイテム名を返す
    /// </summary>
    public string[] GetAllHavingItems()
    {
        // Returns one entry per slot in slot order, with the empty-slot text wherever nothing is
        // held.
        string[] allHavingItems = new string[ITEM_MAX];

        //アイテムボックスを探索し、アイテム名を返す
        for(int i = 0; i < ITEM_MAX; i++)
        {
            allHavingItems[i] = GetItemNameFromItemBox(i);
        }

        return allHavingItems;
    }

    /// <summary>
    /// アイテムの名前を探す
    /// </summary>
    /// <param name="name"></param>
    bool _SearchItemName(string name)
    {
        // Gives the same answer as ItemNameToInt(name) != -1.
        for (int i = 0; i < itemName.Length; i++)
        {
            if (itemName[i] == name)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// アイテムをクリックして見れる状態かどうか
    /// </summary>
    bool _IsAbleToClickItem()
    {
        //ポインター選択するまで、何も処理しない
        if (Trial_GameManager.Instance.commandState != COMMAND_STATE.POINTER)
        {
            Debug.Log("ポインタ選択時以外は、アイテムには触れません");
            return false;
        }

        return true;
    }


    #region 部屋の中でのパネル制御系


    /// <summary>
    /// Openボタンを見えなくする
    /// </summary>
    void _HideOpenPanelCommand()
    {
        itemOpenPanel.SetActive(false);
    }

    /// <summary>
    /// Openボタンを見えるようにする
    /// </summary>
    public void _ShowOpenPanelCommand()
    {
        // Public and named through nameof because ClosePanel's Invoke finds the method by its name
        // on this component.
        itemOpenPanel.SetActive(true);
    }
    #endregion
}
