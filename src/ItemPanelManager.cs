/*
 * Manages five inventory boxes and the panel that shows them. Each box is tracked in three places
 * that must stay in step: its Image sprite, an occupied bit in itemBox, and a box-to-name entry in
 * dictionaryItems. Item names are positions in itemName, whose order matches ITEM_ID and the
 * itemTypeId flag table, so selecting a box raises the matching CURRENT_SELECTED_ITEM flag in
 * GameFlagManager for event scripts to test. It also combines the battery with the remote, removes
 * items, and converts the boxes to and from the name list used by the save file.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemPanelManager : MonoBehaviour
{
    [Header("ItemPanelAnimation")]
    [SerializeField] CommandPanelAnimation panelAnimation;

    /// <summary> アイテムパネルを開くボタンパネル </summary>
    [Header("ItemOpenPanel")]
    [SerializeField] GameObject itemOpenPanel;

    /// <summary> [0～4]アイテム欄 </summary>
    [Header("ItemImages")]
    [SerializeField] Image[] itemImages;

    /// <summary> 選択時に強調させる背景 </summary>
    [Header("SelectedText")]
    [SerializeField] GameObject[] selectedTextObjects;  

    /// <summary> デバッグ用に現在選択中のアイテムを表示するテキストオブジェクト </summary>
    [Header("デバッグ用　現在選択中のアイテムテキスト")]
    [SerializeField] Text forDebugText;

    //  アイテム欄の数
    private static readonly int ITEM_MAX = 5;

    /// <summary> [キー：アイテム欄の番号 値：アイテム名] </summary>
    private Dictionary<int, string> dictionaryItems = new Dictionary<int, string>();

    /// <summary> [キー：アイテム名，値：リソースから取得するときのアイテム画像へのパス] </summary>
    private Dictionary<string, string> dictionaryItemImagePath = new Dictionary<string, string>();

    /// <summary> [0～4]アイテム欄に何かアイテムを格納しているか？ </summary>
    private bool[] itemBox = new bool[ITEM_MAX];

    /// <summary> アイテムの名前のテキストが格納されている配列 </summary>
    string[] itemName = new string[] { "電池", "電源ケーブル", "リモコン", "カッター", "ドライバー", "ハンマー", "カギ", "手紙" };

    /// <summary> アイテム名からアイテムのフラグ番号を取りだす配列 </summary>
    private FLAG_ID[] itemTypeId = new FLAG_ID[] { FLAG_ID.CURRENT_SELECTED_ITEM_BATTERY,
                                                            FLAG_ID.CURRENT_SELECTED_ITEM_CABLE,
                                                            FLAG_ID.CURRENT_SELECTED_ITEM_CONTROLLER,
                                                            FLAG_ID.CURRENT_SELECTED_ITEM_CUTTER,
                                                            FLAG_ID.CURRENT_SELECTED_ITEM_DRIVER,
                                                            FLAG_ID.CURRENT_SELECTED_ITEM_HAMMER,
                                                            FLAG_ID.CURRENT_SELECTED_ITEM_KEY};

    /// <summary> 現在選択しているアイテム欄の番号 </summary>
    public int selectedItemNo { get; private set; }

    void Start()
    {
        // The value -1 marks no selection; GetSelectedItemName and OnClickItem test for it.
        selectedItemNo = -1;

        // The values are Resources paths for the item sprites. SetLoadHavingItems looks names up
        // here, so this Start must run before that method is called.
        dictionaryItemImagePath.Add("電池", "battery");
        dictionaryItemImagePath.Add("電源ケーブル", "cable");
        dictionaryItemImagePath.Add("リモコン", "controller");
        dictionaryItemImagePath.Add("カッター", "cutter");
        dictionaryItemImagePath.Add("ドライバー", "driver");
        dictionaryItemImagePath.Add("ハンマー", "hammer");
        dictionaryItemImagePath.Add("カギ", "key");
        dictionaryItemImagePath.Add("手紙", "letter");        
    }

    /// <summary> パネルを開いているときは閉じる、逆もまた然り </summary>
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

    /// <summary> コマンド群を消し、パネルを開く </summary>
    public void OpenPanel()
    {
        _HideOpenPanelCommand();

        panelAnimation.Open();
    }

    /// <summary> パネルを閉じコマンド群を現れさせる </summary>
    public void ClosePanel()
    {
        panelAnimation.Close();

        //  0.5秒後に表示する
        Invoke(nameof(_ShowOpenPanelCommand), 0.5f);

    }

    /// <summary> アイテム欄にアイテムをセットする </summary>
    public void SetItem(string name, Sprite image)
    {
        //  アイテムボックスを探す
        int boxId = _SearchBox();

        //  空いているアイテムボックスがない
        if (boxId == -1)
        {
            // When all five boxes are full, the item is dropped with no message.
            return;
        }

        //  辞書型のフィールドにアイテムボックス添え字とアイテム名を入れる
        SetItemToDictionary(name, boxId);

        //  アイテムボックスにアイテム画像を入れる
        SetItemToBox(image, boxId);
    }

    public void SetItemToDictionary(string name, int boxId)
    {
        // Dictionary.Add throws if boxId already has an entry. SetItem avoids this by using only
        // boxes whose itemBox bit is false, which requires the bit and the entry to be set and
        // cleared together.
        dictionaryItems.Add(boxId, name);
    }

    public void SetItemToBox(Sprite image, int boxId)
    {
        //  アイテムボックスにアイテム画像を入れる
        itemImages[boxId].sprite = image;

        //  アイテム欄にアイテムを格納した
        itemBox[boxId] = true;
    }

    /// <summary> 現在選択しているアイテム名を返すメソッド </summary>
    public string GetSelectedItemName()
    {
        // Two placeholder texts are returned instead of a name: one when nothing is selected and
        // one when the selected box is empty. Comparisons against item names therefore never match
        // in these cases.
        if (selectedItemNo == -1)
        {
            return "現在アイテムは選択していません";
        }
        else if (!dictionaryItems.ContainsKey(selectedItemNo))
        {
            return "アイテムがありません";
        }
        return dictionaryItems[selectedItemNo];
    }

    /// <summary> アイテムボックスにアイテムに入っているか見て、入っていたらその名前、入っていなかったら「ない」と明記したものを返す </summary>
    public string GetItemNameFromItemBox(int boxId)
    {
        // Both the occupied bit and the dictionary are checked; boxId must be 0 to 4, since
        // itemBox is indexed directly.
        if (!itemBox[boxId])
        {
            return "アイテムがありません";
        }

        if (!dictionaryItems.ContainsKey(boxId))
        {
            return "アイテムがありません";
        }

        return dictionaryItems[boxId];
    }

    /// <summary> アイテム名からアイテムの番号を返す、見つからなければ -1 </summary>
    public int ItemNameToInt(string name)
    {
        // The index returned is the item's position in itemName, which also indexes itemTypeId and
        // matches ITEM_ID. For example, カッター gives 3.
        for (int i = 0; i < itemName.Length; i++)
        {
            if (itemName[i] == name)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary> 現在選択しているアイテムが名前で指定した値と一致しているか？ </summary>
    public bool IsMatchDictionaryItems(ITEM_ID needItemType)
    {
        string currentSelectedItem = GetSelectedItemName();

        // This relies on each ITEM_ID value equaling the item's position in itemName.
        string needItem = itemName[(int)needItemType];

        return currentSelectedItem == needItem;
    }

    /// <summary> 選択状態をなくす </summary>
    public void ClearSelectedText()
    {
        foreach (GameObject o in selectedTextObjects)
        {
            o.SetActive(false);
        }
    }

    /// <summary> 5個目までの アイテムボックスを探す処理 </summary>
    private int _SearchBox()
    {
        for (int i = 0; i < ITEM_MAX; i++)
        {
            if (!itemBox[i])
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary> アイテムをクリックした時に実行される </summary>
    public void OnClickItem(int buttonNo)
    {
        if(!_IsAbleToClickItem())
        {
            return;
        }

        // The old selection's flag must be cleared before selectedItemNo changes, because
        // _SetCurrentSelectedItemFlag finds the item through the current selection.
        if (selectedItemNo != -1)
        {
            _SetCurrentSelectedItemFlag(false);
        }

        // An empty box still becomes the selection, but no flag or highlight is set for it.
        selectedItemNo = buttonNo;
        Debug.Log($"選択したアイテム番号は {selectedItemNo}");
        Debug.Log("選択したアイテム名は " + GetSelectedItemName());

        ClearSelectedText();

        //  アイテム欄に入っている物がある場合、選択した状態にする
        if (itemBox[buttonNo])
        {
            _SetCurrentSelectedItemFlag(true);

            selectedTextObjects[buttonNo].SetActive(true);
        }

        ForDebug_PrintText();
    }

    /// <summary> 現在選択中のアイテム所持状況をセットする </summary>
    private void _SetCurrentSelectedItemFlag(bool setBool)
    {
        // The bounds check below handles names with no flag. 手紙 is index 7 while itemTypeId has
        // entries 0 to 6, so selecting the letter changes no flag, and placeholder texts give -1.
        string name = GetSelectedItemName();
        int itemId = ItemNameToInt(name);

        //  存在しない番号出ないのであれば、フラグ変更処理を行う
        if (itemId != -1 && itemId < itemTypeId.Length)
        {
            Debug.Log($"currentSelectedItemNo = {itemId}");

            GameFlagManager.Instance.SetFlag(itemTypeId[itemId], setBool);
        }
    }

    private void ForDebug_PrintText()
    {
        string txt = GetSelectedItemName();
        forDebugText.text = "現在選択中のアイテム = " + txt;
    }

    /// <summary> 電池を選択中に組み合わせ先をクリックしたらくっつく </summary>
    public void Combine(int buttonNo)
    {
        string beforeName = GetItemNameFromItemBox(selectedItemNo);
        string clickName = GetItemNameFromItemBox(buttonNo);

        // The battery and the remote combine in either order; the remote's box is kept and the
        // battery's box is emptied.
        if ((beforeName == itemName[(int)ITEM_ID.BATTLEY] && clickName == itemName[(int)ITEM_ID.CONTROLLER])
            || (beforeName == itemName[(int)ITEM_ID.CONTROLLER] && clickName == itemName[(int)ITEM_ID.BATTLEY]))
        {
            int deleteBoxNo;
            int afterSelectNo;

            // The first flag is cleared while the original box is still selected; after selection
            // moves, the remote's flag is set. For example, with the battery in box 0 selected and
            // the remote clicked in box 2, box 0 is emptied and box 2 becomes the selection.
            _SetCurrentSelectedItemFlag(false);

            if (beforeName == itemName[(int)ITEM_ID.CONTROLLER])
            {
                deleteBoxNo = buttonNo;
                afterSelectNo = selectedItemNo;
            }
            else
            {
                deleteBoxNo = selectedItemNo;
                afterSelectNo = buttonNo;
            }

            // The box is cleared in all three places so that _SearchBox can reuse it.
            dictionaryItems.Remove(deleteBoxNo);
            itemBox[deleteBoxNo] = false;

            itemImages[deleteBoxNo].sprite = null;

            selectedTextObjects[deleteBoxNo].SetActive(false);

            selectedItemNo = afterSelectNo;
            _SetCurrentSelectedItemFlag(true);

            selectedTextObjects[afterSelectNo].SetActive(true);
        }
    }

    public void LoseItem(ITEM_ID id)
    {
        int has = _HasItem(id);

        if (has == -1)
        {
            return;
        }

        // Only the lowest-numbered box holding the item is removed.
        DeleteItem(has);
    }

    /// <summary> アイテムを持っているか？ </summary>
    private int _HasItem(ITEM_ID id)
    {
        // Boxes 0 to 4 are searched in order, and the first match is returned, or -1.
        string match = itemName[(int)id];

        for (int i = 0; i < ITEM_MAX; i++)
        {
            if (dictionaryItems.ContainsKey(i) && match == dictionaryItems[i])
            {
                // Finding the item also clears the selection, its flag and its highlight as a side
                // effect.
                _SetCurrentSelectedItemFlag(false);
                ClearSelectedText();
                selectedItemNo = -1;

                return i;
            }
        }

        return -1;
    }

    /// <summary> アイテムを削除 </summary>
    private void DeleteItem(int no)
    {
        // Highlights are not touched here, because _HasItem has already cleared them before
        // LoseItem calls this.
        dictionaryItems.Remove(no);

        itemImages[no].sprite = null;
        itemBox[no] = false;
    }

    /// <summary> 持っているアイテムを名前の配列にして返す </summary>
    public string[] GetAllHavingItems()
    {
        // The result always has five entries, one per box; empty boxes contribute the placeholder
        // text, which the save file stores as is.
        string[] outputItems = new string[ITEM_MAX];

        for (int i = 0; i < ITEM_MAX; i++)
        {
            outputItems[i] = GetItemNameFromItemBox(i);
        }

        return outputItems;
    }

    /// <summary> ロード時の処理 </summary>
    public void SetLoadHavingItems(string[] items)
    {
        // items must have at least five entries. Starting from empty boxes, each name goes through
        // SetItem into the first free box, so gaps close up. For example, a saved cutter, empty
        // box and key load as the cutter in box 0 and the key in box 1.
        for (int i = 0; i < ITEM_MAX; i++)
        {
            //  Sprite型に変換する
            Sprite image = _GetSpriteFromResource(items[i]);

            //  アイテムを持っていれば、セットする
            if (image != null)
            {
                SetItem(items[i], image);
            }
        }
    }

    /// <summary> そのアイテム名が配置したアイテムの名前と一致するなら、アイテム画像を返す </summary>
    private Sprite _GetSpriteFromResource(string itemName)
    {
        Debug.Log(itemName);

        // Only names listed in itemName get a sprite, and placeholders return null. Resources.Load
        // also returns null when no sprite exists at the path, which SetLoadHavingItems treats as
        // no item.
        if (_SearchItemName(itemName))
        {
            Debug.Log(dictionaryItemImagePath[itemName]);

            Sprite image = Resources.Load<Sprite>(dictionaryItemImagePath[itemName]);

            Debug.Log(image);

            return image;
        }
        else
        {
            return null;
        }
    }

    /// <summary> アイテムの名前一覧があるかを探す </summary>
    private bool _SearchItemName(string name)
    {
        for (int i = 0; i < itemName.Length; i++)
        {
            if (itemName[i] == name)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary> アイテムパネルを開いたときに選択、拡大できるか </summary>
    private bool _IsAbleToClickItem()
    {
        // Items can be selected only while the command state is POINTER.
        if (GameManager.Instance.commandState != COMMAND_STATE.POINTER)
        {
            Debug.Log("ポインタ選択時以外は、アイテムには触れません");
            return false;
        }

        return true;
    }

    /// <summary> パネルを開く際にアイテムパネルを開くボタンを消す </summary>
    private void _HideOpenPanelCommand()
    {
        itemOpenPanel.SetActive(false);
    }

    /// <summary> パネルを閉じ終えたときに表示させる </summary>
    private void _ShowOpenPanelCommand()
    {
        itemOpenPanel.SetActive(true);
    }
}
