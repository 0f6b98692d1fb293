/*
 * Hands this scene's command, text and item panel managers, event, fade and movie managers, parent
 * panel, UI manager and look-command manager to Trial_GameManager once at start, then destroys its
 * own GameObject. Fields left unassigned in the Inspector are passed on as null.
 */
using UnityEngine;

public class Trial_RestartManager : MonoBehaviour
{
    [Header("Trial_CommandPanelManager")]
    [SerializeField] Trial_CommandPanelManager cmdPanelManager = null;

    [Header("Trial_TextPanelManager")]
    [SerializeField] Trial_TextPanelManager txtPanelManager = null;

    [Header("Trial_ItemPanelManager")]
    [SerializeField] Trial_ItemPanelManager itemPanelManager=null;

    [Header("Trial_EventManager")]
    [SerializeField] Trial_EventManager eventManager=null;

    [Header("FadeManager")]
    [SerializeField] FadeManager fadeManager=null;

    [Header("MovieManager")]
    [SerializeField] MovieManager movieManager=null;

    [Header("親パネルのゲームオブジェクト")]
    [SerializeField] GameObject panel=null;

    [Header("UIManager")]
    [SerializeField] Trial_UIManager uiManager;

    [Header("Trial_LookCommandManager")]
    [SerializeField] Trial_LookCommandManager lookCommandManager=null;

    void Start()
    {
        // Destroying the GameObject afterwards also removes this component, so the hand-off runs
        // once for each load of the scene.
        Trial_GameManager.Instance.ResetObjects(cmdPanelManager, txtPanelManager, itemPanelManager, eventManager, fadeManager, movieManager, panel, uiManager, lookCommandManager);

        //Destroy this game object
        Destroy(gameObject);
    }
}
