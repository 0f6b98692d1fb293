/*
 * Shows an item-acquired popup and adds the item to the item box. itemNo, set by SetItemNo,
 * indexes both itemName and itemImages, so the two arrays must list items in the same order. The
 * event runner calls SetItemNo and PrintGainItem, waits on WaitKey, and then calls ClearGainItem
 * and SetItemToBox.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trial_GainItemManager : MonoBehaviour
{
    [Header("GainItemPanel")]
    [SerializeField] GameObject gainItemPanel;
    [Header("GainItemImage")]
    [SerializeField] Image gainItemImage;
    [Header("GainItemText")]
    [SerializeField] Text gainItemText;
    [Header("Item")]
    [SerializeField] Sprite[] itemImages;
    [Header("Trial_ItemPanelManager")]
    [SerializeField] Trial_ItemPanelManager itemPanelManager;
    private int itemNo;

    /// <summary>
    /// Names by item number; the popup text is the name followed by gainMessage.
    /// </summary>
    string[] itemName = new string[] {
            "電池", "電源ケーブル","リモコン","カッター","ドライバー","ハンマー","カギ","手紙"
        };
    string gainMessage = "を手に入れた！";
    //得たアイテムの番号を入れる
    public void SetItemNo(int no)
    {
        itemNo = no;
    }

    public void PrintGainItem()
    {
        _SetGainItemImage();
        _SetGainText();
        _SetPanelActive(true);
    }

    public void ClearGainItem()
    {
        gainItemText.text = "";
        gainItemImage.sprite = null;
        _SetPanelActive(false);
    }

    public void SetItemToBox()
    {
        itemPanelManager.SetItem(itemName[itemNo], itemImages[itemNo]);

    }

    public bool WaitKey()
    {
        // Same X and Return keys that advance event text.
        return Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.X);

    }

    public void LoseItem(ITEM_ID id)
    {
        itemPanelManager.LoseItem(id);
    }
    private void _SetPanelActive(bool isActive)
    {
        gainItemPanel.SetActive(isActive);
    }
    private void _SetGainItemImage()
    {
     
        gainItemImage.sprite = itemImages[itemNo];
    }

    private void _SetGainText()
    {
      
        gainItemText.text = itemName[itemNo] + gainMessage;

    }
}
