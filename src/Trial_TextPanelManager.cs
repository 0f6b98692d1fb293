/*
 * Drives the message panel. It writes text into its Text component, toggles the panel and the wait
 * indicator, and opens or closes the panel through CommandPanelAnimation. OpenPanel acts only when
 * the panel is closed and then reports 1 to Trial_GameManager.UpdatePanelActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trial_TextPanelManager : MonoBehaviour
{
    [Header("TextPanelGameObject")]
    [SerializeField] GameObject panel;

    [Header("TextPanelMainText")]
    [SerializeField] Text mainText;

    [Header("TextPanelWaitText")]
    [SerializeField] GameObject waitText;

    [Header("TextPanelAnimation")]
    [SerializeField] CommandPanelAnimation panelAnimation;


    static readonly float TIMER_INTERVAL = 3f;

    float _timer;
    bool _isWaitTextActive;


    public bool IsParentPanelOpen()
    {
        return panelAnimation.IsOpen;
    }
    public void Close()
    {
        panelAnimation.Close();
    }

    public bool IsTextPanelActive()
    {
        return panel.activeSelf;
    }
    /// <summary>
    /// Flips the object's own activeSelf flag, so the panel changes state even when its parent is
    /// inactive.
    /// </summary>
    public void ReverseActive()
    {
        panel.SetActive(!panel.activeSelf);
    }
    public void DrawText(string text)
    {
        mainText.text = text;
    }
    public void Blink()
    {
        // Toggles rather than sets, so one call per interval makes the indicator blink, while two
        // calls in a row leave it as it was.
        waitText.SetActive(!waitText.activeSelf);
    }
    public void SetText(string text)
    {
        mainText.text = text;
    }
    /// <summary>
    /// パネルを開く
    /// </summary>
    public void OpenPanel()
    {
        if (!panelAnimation.IsOpen)
        {
            Debug.Log("Open開始");
            panelAnimation.Open();
            Debug.Log("Open終了");
            // Reached only when the panel goes from closed to open, so repeated calls do not
            // report again.
            Trial_GameManager.Instance.UpdatePanelActive(1);
            Debug.Log("updatePanelActive終了");
        }
    }

    /// <summary>
    /// スペースキーを押して、ゲームを再開する
    /// </summary>
    void _OnAnyKey()
    {
        //スペースキーを押したら
        if (Input.GetKeyDown(KeyCode.Space) && !panelAnimation.IsOpen)
        {
            panelAnimation.Open();

            //コマンド選択状態に戻る
           Trial_GameManager.Instance.commandState = COMMAND_STATE.SELECT;
        }
    }
}
