/*
 * Drives the command panel from keyboard input each time CommandSelect is called.
 * Trial_GameManager.commandState decides which keys are read. In SELECT, arrows move the
 * highlight, Enter, Space or X act on the highlighted text, and E opens the item panel. In
 * POINTER, Space reopens the panel and returns to SELECT. In LOOK, the look command runs. Commands
 * are identified by comparing each Text's displayed string.
 */
using UnityEngine;
using UnityEngine.UI;

public class Trial_CommandPanelManager : MonoBehaviour
{
    [Header("CommandPanelGameObject")]
    [SerializeField]
    private GameObject panel;

    [Header("CommandPanelComanndTexts")]
    [SerializeField]
    private Text[] commandTexts;

    // The animation for the panel.
    [Header("CommandPanelAnimation")]
    [SerializeField]
    private CommandPanelAnimation panelAnimation;

    // 選択しているコマンドナンバー
    private int _selectedCommandNum;

    // 現在アクティブ状態のコマンドの数
    private int _activeCommandNum;

    //選択中のテキストのカラー
    readonly Color colorGray = new Color(100f / 255f, 100f / 255f, 100f / 255f);
    /// <summary>
    /// Component values use the 0–1 range, as colorGray's divisions by 255 show.
    /// </summary>
    readonly Color colorWhite = new Color(255f, 255f, 255f);

    // "もどる"を表示するか。
    public void SetActiveReturnCommand(bool setBool)
    {
        // Changes activeSelf, which is what both the arrow skip and the active count read.
        commandTexts[1].gameObject.SetActive(setBool);
    }

    private void _CountActiveCommandNum()
    {
        int num = 0;
        for (int i = 0; i < commandTexts.Length; i++)
        {
            // Counts only entries whose own GameObject is active, not their hierarchy.
            if (commandTexts[i].gameObject.activeSelf) num++;
        }

        _activeCommandNum = num;
    }

    // パネルがオープンしているかの状態を返す。
    public bool IsParentPanelOpen()
    {
        return panelAnimation.IsOpen;
    }

    // パネルを閉じる。
    public void Close()
    {
        panelAnimation.Close();
    }

    // コマンドパネルが表示されているか。
    public bool IsCommandPanelActive()
    {
        return panel.activeSelf;
    }

    // 表示状態を反転する。
    public void ReverseActive()
    {
        panel.SetActive(!panel.activeSelf);
    }

    // コマンド選択処理
    public void CommandSelect()
    {
        // コマンド選択モードだった場合
        if (Trial_GameManager.Instance.commandState == COMMAND_STATE.SELECT)
        {
            _OnArrowKey();
            _OnEnterKey();
            // The item panel key is checked in both SELECT and POINTER.
            _OnItemPanelKey();
        }

        // ポインタが選択モードだった場合
        else if (Trial_GameManager.Instance.commandState == COMMAND_STATE.POINTER)
        {
            _OnAnyKey();
            _OnItemPanelKey();
        }

        // 見回すを選択しているモードだった場合
        else if (Trial_GameManager.Instance.commandState == COMMAND_STATE.LOOK)
        {
            Debug.Log("見回す選択モード");

            // DoLookCommand runs on every call while the state stays LOOK.
            Trial_GameManager.Instance.DoLookCommand();

            Trial_GameManager.Instance.isLookEvent = true;
        }
    }


    // コマンドパネルをあけるパブリック関数
    public void OpenPanel()
    {
        if (panelAnimation.IsOpen == false)
        {
            panelAnimation.Open();

            // Unlike _OnAnyKey, opening through here leaves commandState and isPointer as they
            // are.
            Trial_GameManager.Instance.UpdatePanelActive(0);
        }
    }

    // ポインタの時に何かキーを押したら呼ばれる。
    void _OnAnyKey()
    {
        if (Input.GetKeyDown(KeyCode.Space) == true && panelAnimation.IsOpen == false) // パネルが閉じているとき
        {
            panelAnimation.Open();

            Trial_GameManager.Instance.UpdatePanelActive(0);

            // ↓ ポインタを止めてコマンド選択状態に戻す処理
            Trial_GameManager.Instance.commandState = COMMAND_STATE.SELECT;
            Trial_GameManager.Instance.isPointer = false;

            // 現在アクティブ状態のコマンドの数
            _CountActiveCommandNum();
        }
    }

    // エンターキーを押していたら呼ばれる。
    void _OnEnterKey()
    {
        if (_IsPressedEnter() == true)
        {
            // 選択されているコマンドを取得する。
            string selectedCommand = commandTexts[_selectedCommandNum].text;

            // 選択されたのが「ポインタ」だったら
            if (selectedCommand == "ポインタ" && !panelAnimation.IsTransition)
            {
                // パネルを閉じる
                panelAnimation.Close();

                // ポインタをオンにする。
                Trial_GameManager.Instance.isPointer = true;

                // The cursor is shown and unlocked so the player can click scene objects, whose
                // handlers need isPointer true.
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;

                Trial_GameManager.Instance.commandState = COMMAND_STATE.POINTER;
            }

            // 「見回す」なら。
            else if (selectedCommand == "見回す")
            {
                Debug.Log("見回すを押しました");

                // Switching to LOOK makes the next CommandSelect call run the look command.
                Trial_GameManager.Instance.commandState = COMMAND_STATE.LOOK;
            }
        }
    }

    // 何かキーが押されたか判定。
    bool _IsPressedEnter()
    {
        // Space counts as Enter here, so Space in SELECT confirms the highlighted command.
        return Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.X);
    }

    // 矢印キーを押していたら呼ばれる。
    private void _OnArrowKey()
    {
        // 矢印キー（左）
        if (Input.GetKeyDown(KeyCode.LeftArrow) == true)
        {
            commandTexts[_selectedCommandNum].color = colorGray;

            _selectedCommandNum--;

            // Wraps left: from 0 the index moves to the last entry.
            if (_selectedCommandNum < 0) _selectedCommandNum = commandTexts.Length - 1;

            // Steps back once more if the new entry is hidden. Only one hidden entry in a row is
            // skipped.
            if (commandTexts[_selectedCommandNum].gameObject.activeSelf == false) _selectedCommandNum--;

            commandTexts[_selectedCommandNum].color = colorWhite;

            Debug.Log($"現在のコマンドNo = {_selectedCommandNum}");
            Debug.Log($"アクティブなコマンド数   = {_activeCommandNum}");
        }

        // 矢印キー（右）
        else if (Input.GetKeyDown(KeyCode.RightArrow) == true)
        {
            commandTexts[_selectedCommandNum].color = colorGray;

            _selectedCommandNum++;

            // Wraps right: with three entries, index 2 becomes 3, and 3 % 3 gives 0.
            _selectedCommandNum %= commandTexts.Length;

            // Skips one hidden entry, again wrapping with modulo.
            if (commandTexts[_selectedCommandNum].gameObject.activeSelf == false) _selectedCommandNum = (_selectedCommandNum + 1) % commandTexts.Length;

            commandTexts[_selectedCommandNum].color = colorWhite;

            Debug.Log($"現在のコマンドNo = {_selectedCommandNum}");
            Debug.Log($"アクティブなコマンド数   = {_activeCommandNum}");
        }
    }

    // 選択用テキストのリセット
    private void InitCommandSelectTextColor()
    {
        for (int i = 0; i < commandTexts.Length; i++)
        {
            commandTexts[i].color = colorGray;
        }

        // All entries are grayed first, then entry 0 is highlighted.
        commandTexts[0].color = colorWhite;
    }

    // アイテムパネルを開くにはeキーを押します。
    private void _OnItemPanelKey()
    {
        if (Input.GetKeyDown(KeyCode.E) == true)
        {
            // Only the E key is read here, and the item panel handling is passed to
            // Trial_GameManager.
            Trial_GameManager.Instance.SetItemPanel();
        }
    }
}
