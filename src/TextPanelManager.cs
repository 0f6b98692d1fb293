/*
 * Controls a text panel: the panel object's visibility, its main text, a blinking wait indicator
 * and an open and close animation. OpenPanel starts the animation only when it is closed and then
 * reports to GameManager, while IsParentPanelOpen and Close pass straight through to the
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;


public class TextPanelManager : MonoBehaviour
{
    /// <summary>
    /// Not read by any member.
    /// </summary>
    private static readonly float TIMER_INTERVAL = 3f;

    [Header("TextPanelGameObject")]
    [SerializeField]
    private GameObject panel;

    [Header("TextPanelMainText")]
    [SerializeField]
    private Text mainText;

    [Header("TextPanelWaitText")]
    [SerializeField]
    private GameObject waitText;

    [Header("TextPanelAnimation")]
    [SerializeField]
    private CommandPanelAnimation panelAnimation;

    private float _timer;
    private bool _isWaitTextActive;

    //　コマンドパネルが開いているか
    //　コマンドパネルは閉じるのが正規のフロー（テキスト送りの場合は自動で閉じる）
    public bool IsParentPanelOpen()
    {
        // Reflects the animation's state, which is separate from the panel.activeSelf that
        // IsTextPanelActive checks.
        return panelAnimation.IsOpen;
    }
    //　パネル閉じる処理
    public void Close()
    {
        // 閉じる
        panelAnimation.Close();
    }


    //　テキストパネルがアクティブかどうか
    public bool IsTextPanelActive()
    {
        // Checks the panel's own active flag only, not whether its parents are active.
        return panel.activeSelf;
    }
    //　アクティブを逆転にする
    public void ReverseActive()
    {
        // パネルの表示/非表示を入れ替える
        panel.SetActive(!panel.activeSelf);
    }


    //　テキスト描画処理
    public void DrawText(string text)
    {
        // DrawText and SetText both just replace the main text.
        mainText.text = text;
    }


    //　テキスト待機UIの点滅を変数の逆転で可視にしたり不可視にしたりする処理
    public void Blink()
    {
        // 点滅テキスト表示状態を入れ替える
        waitText.SetActive(!waitText.activeSelf);
    }
    //　設定テキスト
    public void SetText(string text)
    {
        mainText.text = text;
    }

    //　テキスト待機UIを起動する処理
    public void OpenPanel()
    {
        // パネルアニメーションを開く指示
        if (!panelAnimation.IsOpen)
        {
            panelAnimation.Open();
            // Reported only on the closed-to-open change, so repeated calls while open do not
            // repeat this update.
            GameManager.Instance.UpdatePanelActive(1);
        }
    }

    /// <summary>
    /// Not called; Space opens the panel only when it is closed.
    /// </summary>
    private void _OnAnyKey()
    {
        //　スペースで
        if (Input.GetKeyDown(KeyCode.Space) && !panelAnimation.IsOpen)
        {
            //　開く指示
            panelAnimation.Open();

            //　コマンド状態は選択モードへ
            GameManager.Instance.commandState = COMMAND_STATE.SELECT;

            //　矢印をすべて表示
            GameManager.Instance.ShowAllArrows();
        }

    }



}
