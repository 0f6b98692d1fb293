/*
 * Handles keyboard input for the room command bar; GameManager calls CommandSelect every frame and
 * the work done depends on GameManager's commandState. In SELECT it moves between rooms, moves the
 * highlighted command, and runs the chosen command by its displayed text. POINTER waits for Space
 * to reopen the panel, and SAVE saves once and returns to SELECT. Opening and closing go through
 * CommandPanelAnimation, and the highlight is tracked by an index into commandTexts, which skips
 * inactive entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommandPanelManager : MonoBehaviour
{
    [Header("CommandPanelGameObject")]
    [SerializeField]
    private GameObject panel;   // 表示非表示可能なパネル

    [Header("CommandPanelComanndTexts")]
    [SerializeField]
    private Text[] commandTexts;    // 選択するコマンドパネルを書くスクリプト

    [Header("CommandPanelAnimation")]
    [SerializeField]
    private CommandPanelAnimation panelAnimation;   //　パネルのアニメーション用スクリプト
    /// <summary>
    /// Index into commandTexts of the highlighted command; the text at this index is white and the
    /// rest gray.
    /// </summary>
    private int _selectedCommandNum;
    /// <summary>
    /// Counted in Start and _OnAnyKey and printed in the arrow-key logs.
    /// </summary>
    private int _activeCommandNum;      // コマンドのアクティブ状態を保存
    
    readonly Color colorGray = new Color(100f / 255f, 100f / 255f, 100f / 255f);
    readonly Color colorWhite = new Color(255f,255f,255f);
    HorizontalLayoutGroup hlg;
    // Start is called before the first frame update
    void Start()
    {
        // The layout group is read from the panel, so the panel must carry a HorizontalLayoutGroup
        // before the spacing calls below.
        hlg = panel.GetComponent<HorizontalLayoutGroup>();
        _CountActiveCommandNum();
        SetHLGSpace100();
    }

    //　横幅を広げたいとき


    //　以下略
    public void SetHLGSpace100(){
        // Changing the spacing also resets the highlight to the first command, so index and
        // colours stay in step.
        _selectedCommandNum = 0;
        hlg.spacing = 100f;
        InitCommandSelectTextColor();
    }
    public void SetHLGSpace40(){
        _selectedCommandNum = 0;
        hlg.spacing = 40f;
        InitCommandSelectTextColor();
    }

    public void SetActiveReturnCommand(bool setBool){
        // Shows or hides the second command text, which changes which entries the arrow keys can
        // land on.
        commandTexts[1].gameObject.SetActive(setBool);
    }


    //　アクティブなコマンドを数える
    private void _CountActiveCommandNum()
    {
        int activeCounter = 0;
        for (int i=0; i<commandTexts.Length; i++){
            if (commandTexts[i].gameObject.activeSelf)activeCounter += 1;
        }
        _activeCommandNum = activeCounter;
    }


    //　このパネルが一つ前のパネル（他4つのパネル）が表示中ならTrue
    public bool IsParentPanelOpen()
    {
        return panelAnimation.IsOpen;
    }

    //　このパネルを非表示
    public void Close()
    {
        panelAnimation.Close();
    }

    //　パネル自身のアクティブ状態
    public bool IsCommandPanelActive()
    {
        // パネル自身がアクティブ中ならTrue
        return panel.activeSelf;
    }

    //　パネル自身のアクティブ状態を切り替える
    public void ReverseActive()
    {
        panel.SetActive(!panel.activeSelf);
    }


    // GameManagerのUpdate関数で実行
    public void CommandSelect()
    {
        // LOOK and TALK have no branch here, so input is not read in those states.
        if (GameManager.Instance.commandState == COMMAND_STATE.SELECT)
        {
            _OnPanelMoveKey();
            _OnArrowKey();
            _OnEnterKey();
            _OnItemPanelKey();
        }
        else if (GameManager.Instance.commandState == COMMAND_STATE.POINTER)
        {
            _OnAnyKey();
            _OnItemPanelKey();
        }
        else if (GameManager.Instance.commandState == COMMAND_STATE.SAVE)
        {
            // Save runs once and the state goes straight back to SELECT, so one Enter press makes
            // one save.
            _Save();
            GameManager.Instance.commandState = COMMAND_STATE.SELECT;
        }
    }

    public void OpenPanel(){
        if (!panelAnimation.IsOpen)
        {
            panelAnimation.Open();
            GameManager.Instance.UpdatePanelActive(0);
        }
    }

    //　ポインタが押されたらかえってくるだけ
    private void _OnAnyKey()
    {
        // The Space press only reopens a closed panel; since the state becomes SELECT after the
        // branch was already chosen this frame, the same press is not also read as Enter.
        if (Input.GetKeyDown(KeyCode.Space) && panelAnimation.IsOpen == false)
        {
            panelAnimation.Open();
            GameManager.Instance.UpdatePanelActive(0);
            GameManager.Instance.commandState = COMMAND_STATE.SELECT;
            GameManager.Instance.isPointer = false;
            if (GameManager.Instance.isAbleToMoveOtherRoom)
                GameManager.Instance.ShowAllArrows();
            // Recounted because the set of active commands may have changed while the panel was
            // closed.
            _CountActiveCommandNum();

        }
    }

    //　QキーまたはWキーが押されたらこの関数が反応して部屋を移動する
    //　フラグが立っていなければ部屋移動のboolは真にならないのでこの関数は使用しない
    private void _OnPanelMoveKey()
    {
        if(!GameManager.Instance.isAbleToMoveOtherRoom) return;
        if (Input.GetKeyDown(KeyCode.Q))
        {
            GameManager.Instance.MoveLeft();
        }
        else if (Input.GetKeyDown(KeyCode.W))
        {
            GameManager.Instance.MoveRight();
        }
    }

    //　決定キーでコマンドを実行
    private void _OnEnterKey()
    {
        if (_IsPressedEnter())
        {
            // The command is chosen by its displayed text, so a text must match a case label
            // exactly; any other text does nothing.
            string command = commandTexts[_selectedCommandNum].text;
            switch (command)
            {
                case "ポインタ":
                    // While the panel is still animating, Close would be ignored, so pointer mode
                    // is not entered with the panel left open.
                    if (panelAnimation.IsTransition) break;
                    panelAnimation.Close();
                    GameManager.Instance.SetActiveAllArrows(false);
                    GameManager.Instance.isPointer = true;
                    GameManager.Instance.commandState = COMMAND_STATE.POINTER;
                    break;
                case "戻る":
                    GameManager.Instance.ReturnRoom();
                    GameManager.Instance.ShowAllArrows();
                    break;
                case "見回す":
                    GameManager.Instance.commandState = COMMAND_STATE.LOOK;
                    break;
                case "相談":
                    GameManager.Instance.commandState = COMMAND_STATE.TALK;
                    break;
                case "セーブ":
                    GameManager.Instance.commandState = COMMAND_STATE.SAVE;
                    break;
            }

        }
    }

    //　決定キー。いくつか種類がある
    private bool _IsPressedEnter()
    {
        return Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.X);
    }

    //　左右の矢印キーが押されたらこの関数が実行される
    private void _OnArrowKey()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            commandTexts[_selectedCommandNum].color = colorGray;
            // Steps left past inactive entries; going below 0 jumps to the last entry and stops
            // there without checking it, e.g. with 5 texts, index 0 goes to 4.
            do
            {
                _selectedCommandNum -= 1;
                if (_selectedCommandNum < 0)
                {
                    _selectedCommandNum = commandTexts.Length - 1;
                    break;
                }  
            } while (!commandTexts[_selectedCommandNum].gameObject.activeSelf);

            commandTexts[_selectedCommandNum].color = colorWhite;
            Debug.Log($"現在のコマンドNo = {_selectedCommandNum}");
            Debug.Log($"アクティブなコマンド数   = {_activeCommandNum}");
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            commandTexts[_selectedCommandNum].color = colorGray;
            do
            {
                _selectedCommandNum += 1;
                if (_selectedCommandNum >= commandTexts.Length)
                {
                    // Wrapping right stops at index 0 without the active check, e.g. 5 texts at
                    // index 4 gives 5 % 5 = 0.
                    _selectedCommandNum %= commandTexts.Length;
                    break;
                }  
            } while (!commandTexts[_selectedCommandNum].gameObject.activeSelf);

            //  「戻る」コマンドの修正
           if(!commandTexts[_selectedCommandNum].gameObject.activeSelf) _selectedCommandNum+=1;
            commandTexts[_selectedCommandNum].color = colorWhite;
            Debug.Log($"現在のコマンドNo = {_selectedCommandNum}");
            Debug.Log($"アクティブなコマンド数   = {_activeCommandNum}");
        }
    }

    //　コマンドをセレクトしている際のパネルの色のリセット
    private void InitCommandSelectTextColor()
    {
        // Makes the first command the only white one, matching the index reset done by the
        // callers.
        for (int i = 0; i < commandTexts.Length; i++) commandTexts[i].color = colorGray;
        commandTexts[0].color = colorWhite;
    }

    //　道具パネルに戻すぜ
    private void _OnItemPanelKey()
    {
        // E is read in both SELECT and POINTER states.
        if (Input.GetKeyDown(KeyCode.E))
        {
            Debug.Log("Eキーが押されました");
            GameManager.Instance.SetItemPanel();
        }
    }

    private void _Save()
    {
        GameManager.Instance.Save();
    }

}
