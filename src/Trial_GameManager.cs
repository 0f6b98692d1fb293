/*
 * A scene-persistent singleton that routes calls between the trial's UI managers and the event
 * runner. Awake keeps the first instance across scene loads and destroys later copies.
 * ResetObjects can supply new scene references, but only when the command panel reference is null.
 * While isEvent is false, Update drives command selection each frame. StartEvent runs the event
 * script as a coroutine on this object, and OnPanel and UpdatePanelActive switch between the
 * command panel and the text panel inside the shared parent panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class Trial_GameManager : MonoBehaviour
{
    [Header("Trial_CommandPanelManager")]
    [SerializeField] Trial_CommandPanelManager cmdPanelManager;
    [Header("Trial_TextPanelManager")]
    [SerializeField] Trial_TextPanelManager txtPanelManager;
    [Header("Trial_ItemPanelManager")]
    [SerializeField] Trial_ItemPanelManager itemPanelManager;
    [Header("Trial_EventManager")]
    [SerializeField] Trial_EventManager eventManager;
    [Header("FadeManager")]
    [SerializeField] FadeManager fadeManager;
    [Header("MovieManager")]
    [SerializeField] MovieManager movieManager;
    [Header("親パネルのゲームオブジェクト")]
    [SerializeField] GameObject panel;
    [Header("UIManager")]
    [SerializeField] Trial_UIManager uiManager;
    [Header("Trial_LookCommandManager")]
    [SerializeField] Trial_LookCommandManager lookCommandManager;

    /// <summary>
    /// Set by the first Awake; other scripts reach the manager through it.
    /// </summary>
    public static Trial_GameManager Instance { get; private set; }
    public COMMAND_STATE commandState { get; set; }
    public NOW_IMAGE nowImage{ get; set; }
    /// <summary>
    /// Indexes Trial_EventManager's currentParentPanel when an event toggles an object.
    /// </summary>
    public LOCATE locate { get; set; }
    /// <summary>
    /// True while an event script runs; it blocks command selection in Update.
    /// </summary>
    public bool isEvent { get; set; }
    public bool isPointer{ get; set; }
    /// <summary>
    /// Read and cleared by the event manager's _Finalize to choose between reopening the command
    /// panel and closing everything.
    /// </summary>
    public bool isLookEvent { get; set; }
    public void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            // Later copies destroy their whole GameObject, so only the first instance's references
            // stay in use.
            Destroy(this.gameObject);
        }
    }
    void Start()
    {
        isPointer = false;

        locate = LOCATE.BEDROOM;
    }

    void Update()
    {
        //コマンド選択
        if (!isEvent)
        {
            cmdPanelManager.CommandSelect();
        }
    }

    public void MovePanel()
    {
        float x = 0;
        float y = -1200;
        panel.transform.localPosition = new Vector2(x, y);

    }
    public void ResetObjects(
        Trial_CommandPanelManager t_cpm,
        Trial_TextPanelManager t_tpm,
        Trial_ItemPanelManager t_ipm,
        Trial_EventManager t_em,
        FadeManager fm,
        MovieManager mm,
        GameObject p,
        Trial_UIManager t_um,
        Trial_LookCommandManager t_lcm)
    {
        // A destroyed Unity object compares equal to null, so this rebinding also happens after
        // the objects the old references pointed to are gone.
        if (cmdPanelManager == null)
        {
            cmdPanelManager = t_cpm;
            txtPanelManager = t_tpm;
            itemPanelManager = t_ipm;
            eventManager =t_em;
            fadeManager = fm;
            movieManager = mm;
            panel = p;
            uiManager = t_um;
            lookCommandManager = t_lcm;


        }
    }


    public void PlayMovie()
    {
        movieManager.StartMovie();

    }

    public void SetEventMode()
    {
        uiManager.AllHide();
        commandState = COMMAND_STATE.EVENT;
    }
    public void GoToTrialTitle()
    {
        SceneTransitionManager.Instance.GoToScene(SceneTransitionManager.SCENE_NAME.Trial_Title);
    }

    public void SetActiveItemOpenPanel()
    {
        itemPanelManager._ShowOpenPanelCommand();
    }
    public void DoLookCommand()
    {
        lookCommandManager.OnSelectLookCommand();
    }

    public void StartEvent()
    {
        // Excute is wrapped so that the coroutine is started on this persistent object rather than
        // on the event manager.
        StartCoroutine(Excute());
    }

    public IEnumerator Excute()
    {
        yield return eventManager.Excute();
    }

    public void SetEventData(Event_tag[] events)
    {
        eventManager.SetEvent(events);
    }

    /// <summary>
    /// 0 brings up the command panel and any other value the text panel. If the parent is open, the
    /// two children are swapped with ReverseActive only when the other one is active; otherwise the
    /// parent is opened first and the other child is turned off.
    /// </summary>
    public void OnPanel(int panel)
    {
        //コマンドパネルを開く処理
        if (panel == 0)
        {
            Debug.Log("コマンドパネルを開く");
            if (cmdPanelManager.IsParentPanelOpen())
            {
                Debug.Log("1");
                //大元が開いている
                if(txtPanelManager.IsTextPanelActive())
                {
                    //コマンドアクティブ
                    txtPanelManager.ReverseActive();
                    cmdPanelManager.ReverseActive();
                }

            }
            else
            {
                Debug.Log("コマンドパネルの大元が開いていない");
                //大元が開いていない
                cmdPanelManager.OpenPanel();
                if (txtPanelManager.IsTextPanelActive())
                {
                    txtPanelManager.ReverseActive();

                }
            }
        }
        else
        {
            Debug.Log("大元のパネル　" + txtPanelManager.IsParentPanelOpen());
            if (txtPanelManager.IsParentPanelOpen())
            {
                Debug.Log("コマンドパネルがアクティブ？　" + cmdPanelManager.IsCommandPanelActive());
                if (cmdPanelManager.IsCommandPanelActive())
                {
                    Debug.Log("大元のパネルが開いていて、コマンドパネルがアクティブです");
                    cmdPanelManager.ReverseActive();
                    txtPanelManager.ReverseActive();
                }
            }
            else
            {
                txtPanelManager.OpenPanel();
                if (cmdPanelManager.IsCommandPanelActive())
                {
                    Debug.Log("多分ここに入ってきているはず");
                    //コマンドアクティブ
                    cmdPanelManager.ReverseActive();

                }

            }

        }
    }

    /// <summary>
    /// Unlike OnPanel, this checks each child on its own and never opens the parent: 0 ends with
    /// text off and command on, and any other value ends with the reverse.
    /// </summary>
    public void UpdatePanelActive(int panel)
    {
        if (panel == 0)
        {
            if (txtPanelManager.IsTextPanelActive())
            {
                txtPanelManager.ReverseActive();
            }

            if (!cmdPanelManager.IsCommandPanelActive())
            {
                cmdPanelManager.ReverseActive();
            }
          
           
        }
        else
        {
        
            
           
            if (cmdPanelManager.IsCommandPanelActive())
            {
                cmdPanelManager.ReverseActive();
            }
           

            if (!txtPanelManager.IsTextPanelActive())
            {
                txtPanelManager.ReverseActive();
            }
        }
    }

    public bool IsParentPanelOpen()
    {
        return txtPanelManager.IsParentPanelOpen();
    }
    /// <summary>
    /// Closes through whichever manager's child is active; when the command panel is inactive, the
    /// text manager's Close is used.
    /// </summary>
    public void ClosePanel()
    {
        if (cmdPanelManager.IsCommandPanelActive())
        {
            cmdPanelManager.Close();
        }
        else
        {
            txtPanelManager.Close();
        }
    }

    //共通して使うアイテムボックスパネルを立ち上げる
    public void SetItemPanel()
    {
        itemPanelManager.SetPanel();
    }

    public string GetSelectedItemName()
    {
        return itemPanelManager.GetSelectedItemName();
    }

    public bool IsMatchItems(ITEM_ID itemId)
    {
        return itemPanelManager.IsMatchDictionaryItems(itemId);
    }

    public void FadeOut()
    {
        Debug.Log("ゲームマネージャー　フェードアウト開始");
        // Both fades pass the same fixed arguments and no callback; IsFadeEnd reports when the
        // fade has finished.
        fadeManager.DoFadeOut(60f, 1f, null);
    }

    public void FadeIn()
    {
        fadeManager.DoFadeIn(60f, 1f, null);

    }

    public bool IsFadeEnd()
    {
        return fadeManager.IsFadeEnd();

    }

}
