/*
 * Runs a scripted sequence of Event_tag entries as a Unity coroutine. SetEvent loads the list and
 * rewinds currentEventNo to 0. Excute then looks up a handler in the actions table by each entry's
 * type and yields it as a nested coroutine, until it meets an EVENT_EXIT entry or the end of the
 * list, and then runs _Finalize. Each handler reads its parameters from the entry at
 * currentEventNo and moves that index itself, which is how GoTo jumps and the IfSkip handlers skip
 * an entry. Trial_GameManager's isEvent flag is set for the whole run, which stops its per-frame
 * command selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.InteropServices;

public class Trial_EventManager : MonoBehaviour
{
    [Header("Trial_CommandPanelManager")]
    [SerializeField] Trial_CommandPanelManager cmdPanelManager;
    [Header("Trial_TextPanelManager")]
    [SerializeField] Trial_TextPanelManager txtPanelManager;
    [Header("CharacterPanelManager")]
    [SerializeField] CharacterPanelManager charPanelManager;
    [Header("Trial_GainItemManager")]
    [SerializeField] Trial_GainItemManager gainItemManager;
    [Header("ParentPanels")]
    [SerializeField] GameObject[] currentParentPanel;

    /// <summary>
    /// Script loaded by SetEvent; every handler reads the current entry through currentEventNo.
    /// </summary>
    private List<Event_tag> eventList; 
    /// <summary>
    /// Handler table indexed by (int)EVENT_TYPE in Excute, so its order must follow the enum's
    /// order; the first and last slots map to Null, which only advances.
    /// </summary>
    private Func<IEnumerator>[] actions;
    private Vector3 _mousePosition;

    private int mX;
    private int mY;

    /// <summary>
    /// Index of the entry being run; each handler sets it for the next step, and a value past the
    /// end ends Excute's loop.
    /// </summary>
    private int currentEventNo;

    [DllImport("USER32.dll", EntryPoint = "SetCursorPos", CallingConvention= CallingConvention.StdCall)]
    static extern void SetCursorPos(int X, int Y);

    void Start()
    {
        actions = new Func<IEnumerator>[]
        {
            Null,
            ShowImage,
            HideImage,
            DrawText,
            SetActive,
            PlaySe,
            GainItem,
            LoseItem,
            GoTo,
            SetLabel,
            IfSkipBool,
            IfSkipVariable,
            SetBool,
            SetVariable,
            FadeOut,
            FadeIn,
            Wait,
            StopBgm,
            Null
        };

        eventList = new List<Event_tag>();
    }

    /// <summary>
    /// イベント最終処理
    /// </summary>
    /// <returns></returns>
    IEnumerator _Finalize()
    {
        // Runs once after the loop: it clears the text and the list and ends event mode. A look
        // event hands control back to the command panel in SELECT state; any other event closes
        // the panels and frees the cursor that Excute hid and confined.
        Debug.Log("イベント最終処理");
        txtPanelManager.SetText("");
        eventList.Clear();
        Trial_GameManager.Instance.isEvent = false;

        if (Trial_GameManager.Instance.isLookEvent)
        {
            Debug.Log("見回すイベント時のFinalizeイベントです");
            Trial_GameManager.Instance.OnPanel(0);
            Trial_GameManager.Instance.commandState = COMMAND_STATE.SELECT;
            Trial_GameManager.Instance.isLookEvent = false;
        }
        else
        {
            Trial_GameManager.Instance.ClosePanel();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        yield return new WaitForSeconds(0.2f);
    }

    private void DEBUG_PRINT_ALL_EVENT_STACK()
    {
        for (int i = 0; i < eventList.Count; i++)
        {
            Debug.Log($"スタックされているイベントタイプ　__イベントNo: {i}, __イベントタイプ名: {eventList[i].type}");
        }

    }



    public IEnumerator Excute()
    {
        // The cursor stays hidden and confined while the script runs; _Finalize restores it only
        // for events that are not look events.
        Trial_GameManager.Instance.isEvent = true;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Confined;

        DEBUG_PRINT_ALL_EVENT_STACK();
        Debug.Log($"actions = {actions}");

        while (currentEventNo < eventList.Count)
        {
            eventList[currentEventNo].PRINT_DEBUG_INFO();

            // EXIT is caught here rather than dispatched, so the run stops even when later entries
            // remain.
            if (eventList[currentEventNo].type == EVENT_TYPE.EVENT_EXIT)
            {
                break;
            }

            // Yielding the handler's IEnumerator makes Unity finish it before the loop checks the
            // index again; a handler that leaves currentEventNo unchanged runs the same entry
            // again.
            yield return actions[(int)eventList[currentEventNo].type]();
        }

        // Reached both after EXIT and after running past the last entry.
        yield return _Finalize();
        yield return true;
    }

    public void SetEvent(Event_tag[] events)
    {

        // Clears any previous script and rewinds to 0, so each SetEvent restarts from the first
        // entry; each entry is tagged with its position before it is stored.
        int i = 0;
        currentEventNo = 0;
        if(eventList != null)
        {
            eventList.Clear();
        }
        else
        {
            eventList = new List<Event_tag>();
        }
        foreach (var item in events)
        {
            item.SET_DEBUG_INFO(i);
            eventList.Add(item);
            ++i;
        }
    }

    //************************************** 個別イベント ***********************************************
    IEnumerator Null()
    {
        Debug.Log("Null()");
        // A no-op step; advancing the index is enough for Excute to move on.
        ++currentEventNo;
        yield return new WaitForSeconds(0.2f);
    }
    /// <summary>
    /// 画像表示イベント
    /// </summary>
    IEnumerator ShowImage()
    {
        Debug.Log("EVENT_ShowImage");

        var imageType = charPanelManager.IntToIMAGE_TYPE(eventList[currentEventNo].param1);
        Debug.Log($"show_param2 {eventList[currentEventNo].param2}");
        // A param2 of zero or less shows the sprite at once; a positive value yields to the
        // overload that takes it, so the script waits for that coroutine to finish.
        if (eventList[currentEventNo].param2 <= 0)
        {
            charPanelManager.SetSprite(imageType);
        }
        else
        {
            yield return charPanelManager.SetSprite(imageType, eventList[currentEventNo].param2);
        }
        ++currentEventNo;
        yield return new WaitForSeconds(0.2f);

    }

    /// <summary>
    /// 画像非表示イベント
    /// </summary>
    IEnumerator HideImage()
    {
        Debug.Log("EVENT_HideImage");
        Debug.Log($"show_param2 {eventList[currentEventNo].param2}");
        // Same zero-or-less rule on param2 as ShowImage.
        if (eventList[currentEventNo].param2 <= 0)
        {
            charPanelManager.HideSprite();
        }
        else
        {
            yield return charPanelManager.HideSprite(eventList[currentEventNo].param2);
        }
        ++currentEventNo;
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// テキスト画面描画
    /// </summary>
    IEnumerator DrawText()
    {
        Debug.Log("EventManager.DrawText()");
        // If the parent panel was closed, opening it adds a 0.4 s wait before the text starts;
        // when it is already open, the switch to the text panel has no pause.
        if (!Trial_GameManager.Instance.IsParentPanelOpen())
        {
            Debug.Log("オープン処理　大元が開いていない場合");
            Trial_GameManager.Instance.OnPanel(1);

            yield return new WaitForSeconds(0.4f);

        }
        else
        {
            Debug.Log("オープン処理　大元が開いている場合");
            Trial_GameManager.Instance.OnPanel(1);
        }

        bool isEnd = false;
        float timer = 0;
        // Runs once per frame: the message is redrawn each frame, Blink fires whenever the
        // accumulated deltaTime reaches 1 second, and the loop ends on the frame where X or Return
        // goes down.
        while (!isEnd)
        {
            txtPanelManager.DrawText(eventList[currentEventNo].msg);

            timer += Time.deltaTime;
            if (timer >= 1.0f)
            {
                txtPanelManager.Blink();
                timer = 0;
            }

            //入力によってループを抜ける
            if (isPressedEnter())
            {
                isEnd = true;
            }
            // Yielding a plain value waits one frame, so GetKeyDown sees the next frame's input.
            yield return false;
        }

        ++currentEventNo;
    }

    bool isPressedEnter()
    {
        return Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.Return);

    }
    /// <summary>
    /// オブジェクトactive切り替えイベント
    /// </summary>
    IEnumerator SetActive()
    {
        Debug.Log("Search name is " + eventList[currentEventNo].msg);
        // The search root is the currentParentPanel entry at (int)locate, so that array must
        // follow the LOCATE order; msg is the child name passed to Transform.Find.
        var parentPanel = currentParentPanel[(int)Trial_GameManager.Instance.locate].transform;
        var event_object = parentPanel.Find(eventList[currentEventNo].msg);
        Debug.Log($"Found target{event_object}");

        // Toggles rather than sets: running the same entry twice restores the first state.
        event_object.gameObject.SetActive(!event_object.gameObject.activeSelf);

        ++currentEventNo;
        yield return new WaitForSeconds(0.01f);

    }

    /// <summary>
    /// SE再生
    /// </summary>
    IEnumerator PlaySe()
    {
        // param1 is converted to an SE value by SoundManager; playback is not awaited, only 0.1 s
        // passes.
        var type = SoundManager.Instance.IntToSESoundData(eventList[currentEventNo].param1);
        SoundManager.Instance.PlaySE(type);
        ++currentEventNo;
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// アイテム入手表示イベント
    /// </summary>
    IEnumerator GainItem()
    {
        // param1 selects the item; the popup stays up until WaitKey reports X or Return, and only
        // then is the item put into the box.
        gainItemManager.SetItemNo(eventList[currentEventNo].param1);
        gainItemManager.PrintGainItem();

        //Enter入力まで待つ
        yield return new WaitUntil(() => gainItemManager.WaitKey());
        gainItemManager.ClearGainItem();

        gainItemManager.SetItemToBox();

        ++currentEventNo;

        yield return new WaitForSeconds(0.2f);
    }

    IEnumerator LoseItem()
    {
        // param1 is cast straight to ITEM_ID.
        gainItemManager.LoseItem((ITEM_ID)eventList[currentEventNo].param1);
        ++currentEventNo;

        yield return new WaitForSeconds(0.2f);

    }
    /// <summary>
    /// ラベルに飛ぶイベント
    /// </summary>
    IEnumerator GoTo()
    {
        // On a match the index moves to the SetLabel entry itself, and its handler then advances
        // past it. Example: a GoTo at 8 with label "A" at 2 sets the index to 2, and SetLabel
        // moves it to 3.
        var i =_SearchLabel(currentEventNo, eventList[currentEventNo].msg);
        if (i == -1)
        {
            //見つからなかったら次のイベントへ
            Debug.Log("ラベルがありません");
            ++currentEventNo;
        }
        else
        {
            currentEventNo = i;
        }

        // A non-null value only waits one frame before Excute continues.
        yield return true;
    }

    /// <summary>
    /// Searches forward from just after start, then wraps to the start of the list. The entry at
    /// start itself is skipped, so a GoTo never matches itself. Only a SetLabel entry whose msg
    /// equals the label counts. Returns -1 if nothing matches.
    /// </summary>
    int _SearchLabel(int start, string label)
    {
        for (int i = start + 1; i < eventList.Count; i++)
        {

            if (eventList[i].type == EVENT_TYPE.SET_LABEL && eventList[i].msg == label)
            {
                return i;
            }
        }
        for (int i = 0; i < start; i++)
        {

            if (eventList[i].type == EVENT_TYPE.SET_LABEL && eventList[i].msg == label)
            {
                return i;

            }
        }


        return -1;

    }
    /// <summary>
    /// ラベル設定用イベント
    /// </summary>
    IEnumerator SetLabel()
    {
        Debug.Log("SetLabel");
        // A label does nothing when reached in sequence; it only serves as a GoTo target.
        ++currentEventNo;
        yield return true;
    }

    /// <summary>
    /// boolのフラグと一致していたら次の行を実行して違ったら1行飛ばすイベント
    /// </summary>
    IEnumerator IfSkipBool()
    {
        // param1 is the flag and param2 the comparison; a comparison other than IF_EQUAL or
        // IF_NOT_EQUAL leaves b false and so skips.
        Debug.Log($"比較したいフラグID　　　{(FLAG_ID)eventList[currentEventNo].param1}");
        Debug.Log($"比較方法　　　　　　　　{(COMPARE_TYPE)eventList[currentEventNo].param2}");
        Debug.Log($"比較したいフラグの状況　{GameFlagManager.Instance.GetFlag(eventList[currentEventNo].param1)}");
        bool b = false;
        switch ((COMPARE_TYPE)eventList[currentEventNo].param2)
        {
            case COMPARE_TYPE.IF_EQUAL:
                if(GameFlagManager.Instance.GetFlag(eventList[currentEventNo].param1))
                {
                    b = true;
                }
                break;

            case COMPARE_TYPE.IF_NOT_EQUAL:
                if (!GameFlagManager.Instance.GetFlag(eventList[currentEventNo].param1))
                {
                    b = true;
                }

                break;
        }

        // True runs the next entry; false skips it. Example: at index 4 with the flag false and
        // IF_EQUAL, the index becomes 6.
        if (b)
        {
            ++ currentEventNo;
        }
        else
        {
            currentEventNo += 2;   //1行飛ばす
        }
        yield return true;
    }

    /// <summary>
    /// 変数と数値で条件分岐する関数
    /// </summary>
    IEnumerator IfSkipVariable()
    {
        bool b = false;

        // msg carries the number to compare; if it does not parse, b stays false and the next
        // entry is skipped.
        bool result = int.TryParse(eventList[currentEventNo].msg, out var num);

        Debug.Log("変数と比較する関数");
        Debug.Log($"比較したい数{num}");
        Debug.Log($"比較する値{GameFlagManager.Instance.GetVarible(eventList[currentEventNo].param1)}");
        if (result)
        {
            var temp = GameFlagManager.Instance.GetVarible(eventList[currentEventNo].param1);
                
            // Example: msg "3", variable param1 holding 3 and IF_EQUAL give b true, so execution
            // continues at the next entry.
            switch ((COMPARE_TYPE)eventList[currentEventNo].param2)
            {
                case COMPARE_TYPE.IF_EQUAL:
                    if(num == temp)
                    {
                        b = true;
                    }
                    break;

                case COMPARE_TYPE.IF_NOT_EQUAL:
                    if(num != temp)
                    {
                        b = true;
                    }
                    break;
            }

        }

        if (b)
        {
            ++currentEventNo;
        }
        else
        {
            currentEventNo += 2;   //1行飛ばす
        }
        yield return true;
    }

    /// <summary>
    /// フラグセット用イベント
    /// </summary>
    IEnumerator SetBool()
    {
        // msg must hold bool text such as "true"; bool.Parse throws on anything else.
        bool boolean = bool.Parse(eventList[currentEventNo].msg);
        GameFlagManager.Instance.SetFlag((FLAG_ID)eventList[currentEventNo].param1, boolean);

        ++currentEventNo;
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// 指定した変数に指定した数値を代入する関数
    /// </summary>
    IEnumerator SetVariable()
    {

        // msg is the operand, param1 the variable and param2 the operation.
        bool result = int.TryParse(eventList[currentEventNo].msg, out var num);

        Debug.Log("変数にセットする関数");
        Debug.Log($"代入したい数{num}");
        Debug.Log($"現在の値{GameFlagManager.Instance.GetVarible(eventList[currentEventNo].param1)}");

        if (result)
        {
           
            var temp = GameFlagManager.Instance.GetVarible(eventList[currentEventNo].param1);
            // Example: variable at 5 and msg "2": ADD stores 7, SUB stores 3, ASSIGN stores 2.
            // SetVariable takes the value first and the variable index second.
            switch ((SET_VARIABLE_TYPE)eventList[currentEventNo].param2)
            {
                case SET_VARIABLE_TYPE.ADD:
                    Debug.Log($"TYPE_ADD : {temp} + {num}");
                    GameFlagManager.Instance.SetVariable(temp + num, eventList[currentEventNo].param1);
                    break;
                case SET_VARIABLE_TYPE.SUB:
                    Debug.Log($"TYPE_SUB : {temp} - {num}");
                    GameFlagManager.Instance.SetVariable(temp - num, eventList[currentEventNo].param1);
                    break;

                case SET_VARIABLE_TYPE.ASSIGN:
                    Debug.Log($"TYPE_ASSIGN : {num}");
                    GameFlagManager.Instance.SetVariable(num, eventList[currentEventNo].param1);
                    break;

            }
            
        }
        else
        {
            Debug.Log("文字列を数値に変換できませんでした");

        }
        // Advances even when parsing fails, so a bad number is only logged.
        ++currentEventNo;
        yield return new WaitForSeconds(0.2f);

    }

    /// <summary>
    /// フェードアウトさせる関数
    /// </summary>
    IEnumerator FadeOut()
    {
        Debug.Log("イベント　フェードアウト開始");
        // The fade call returns at once; the fixed waits below hold the script for 3.1 s in total
        // after the fade starts.
        Trial_GameManager.Instance.FadeOut();
        yield return new WaitForSeconds(0.1f);
        Debug.Log("イベント　フェードアウト 0.1f待機終了");


        ++currentEventNo;
        yield return new WaitForSeconds(3.0f);


    }
    /// <summary>
    /// フェードインさせる関数
    /// </summary>
    IEnumerator FadeIn()
    {
        // Same fixed 3 s wait as FadeOut.
        Trial_GameManager.Instance.FadeIn();
        ++currentEventNo;
        yield return new WaitForSeconds(3.0f);


    }

    /// <summary>
    /// 指定した時間だけ待つ関数
    /// </summary>
    IEnumerator Wait()
    {
        // param3 is the wait in seconds; the total pause is param3 plus 0.1 s, so 1.5 becomes 1.6.
        yield return new WaitForSeconds(eventList[currentEventNo].param3);
        ++currentEventNo;
        yield return new WaitForSeconds(0.1f);

    }

    /// <summary>
    /// BGM止める関数
    /// </summary>
    IEnumerator StopBgm()
    {
        // param3 and param4 are passed to StopBGM unchanged.
        SoundManager.Instance.StopBGM(eventList[currentEventNo].param3, eventList[currentEventNo].param4);

        ++currentEventNo;
        yield return new WaitForSeconds(0.1f);


    }

}
