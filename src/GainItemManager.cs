/*
 * Shows an item-gained popup and then puts the item into the inventory panel. The number set by
 * SetItemNo indexes both itemName and itemImages, so it must be set before PrintGainItem or
 * SetItemToBox. EventManager runs these in order: set, print, WaitKey each frame, clear, add to
 * box.
 */
using UnityEngine;
using UnityEngine.UI;

public class GainItemManager : MonoBehaviour
{
    [Header("GainItemPanel"     ) ]
    [SerializeField]    private GameObject  gainItemPanel   ;
    [Header("GainItemImage"     ) ]
    [SerializeField]    private Image       gainItemImage   ;
    [Header("GainItemText"      ) ]
    [SerializeField]    private Text        gainItemText    ;
    [Header("Item"              ) ]
    [SerializeField]    private Sprite[]    itemImages      ;
    [Header("ItemPanelManager"  ) ]
    [SerializeField]    private ItemPanelManager    itemPanelManager    ;

    /// <summary>
    /// Matched by index with itemImages, so both arrays must list items in the same order, and an
    /// item number outside either array's range throws.
    /// </summary>
    private string[] itemName = 
    { "電池", "電源ケーブル", "リモコン", "カッター", "ドライバー", "ハンマー", "カギ", "手紙" } ;

    /// <summary>
    /// Added after the item name to form the popup text.
    /// </summary>
    private string  gainMessage =   "を手に入れた！" ;
    private int     itemNo      ;
    public  void    SetItemNo( int no ){ itemNo = no ; }

    public  void    PrintGainItem()
    {
        _SetGainItemImage() ;
        _SetGainText()      ;
        _SetPanelActive( true ) ;
    }

    public  void    ClearGainItem()
    {
        gainItemText.text   =   ""      ;
        gainItemImage.sprite = null     ;
        _SetPanelActive( false )        ;
    }

    public  void    SetItemToBox()
    {
        itemPanelManager.SetItem( itemName[itemNo], itemImages[itemNo] ) ;
    }
    
    /// <summary>
    /// Only true on the frame Return or X goes down, so callers poll it once per frame.
    /// </summary>
    public  bool   WaitKey()
    {
        if ( Input.GetKeyDown( KeyCode.Return ) || Input.GetKeyDown( KeyCode.X ) )
        {
            return true ;
        }else
        {
            return false ;
        }
    }

    public  void   LoseItem( ITEM_ID id )
    {
        itemPanelManager.LoseItem( id ) ;
    }
    
    //------------------
    //  ここからプライベート
    //------------------
    private void    _SetPanelActive( bool isActive )
    {
        gainItemPanel.SetActive( isActive ) ;
    }
    
    private void _SetGainItemImage()
    {
        gainItemImage.sprite    =   itemImages[itemNo] ;
    }

    private void _SetGainText()
    {
        gainItemText.text = itemName[itemNo] + gainMessage ;
    }
}
