/*
 * Hides the item panel, its open button and the command panel together. Nothing here shows them
 * again.
 */
using UnityEngine;

public class Trial_UIManager : MonoBehaviour
{
    [Header("ItemPanelObject")]
    [SerializeField] GameObject itemPanelObject;

    [Header("ItemPanelOpenObject")]
    [SerializeField] GameObject itemPanelOpenObject;

    [Header("CommandPanelObject")]
    [SerializeField] GameObject commandPanelObject;


    public void AllHide()
    {
        itemPanelObject.SetActive(false);
        itemPanelOpenObject.SetActive(false);
        commandPanelObject.SetActive(false);
    }
}
