/*
 * Lets the player compose a code of up to four entries from the letters a to z plus END, using the
 * keyboard. Held Left or Right arrows move a cursor through the list at most once per 0.1 seconds.
 * Space or Enter appends the highlighted entry, and Backspace removes the last one. The cursor
 * line is rebuilt with the current entry in brackets, and the composed entries are shown in a
 * second text object after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputPasswordManager : MonoBehaviour
{
    public string choice;

    [Header("選択する文字列を表示するテキストオブジェクト")]
    [SerializeField] Text codeSelectTest;

    [Header("選択した文字列を表示するテキストオブジェクト")]
    [SerializeField] Text inputCodeText;

    //  文字配列 アルファベットと「END」
    public string[] c = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z", "END" };

    [Header("正答")]
    [SerializeField] string correctKeyword;

    //  作成した文字列の配列
    public string[] createCodes;

    //  文字列の配列の添え字
    public int idx;

    //  現在の添え字
    public int selectCount;
    /// <summary>
    /// This is the size of createCodes; AddCode ignores input once selectCount reaches it.
    /// </summary>
    private static readonly int CODE_MAX = 4;

    //  文字を決定する速度の管理
    private float timer = 0;

    void Start()
    {
        createCodes = new string[CODE_MAX];
    }

    // Update is called once per frame
    void Update()
    {
        Timer();
    }

    private void Timer()
    {
        // Arrow keys use GetKey, so holding one repeats, and this gate limits the repeat to one
        // step per 0.1 seconds. Command keys use GetKeyDown and are checked every frame, so a
        // press is read on the frame it happens.
        timer += Time.deltaTime;
        if (timer >= 0.1f)
        {
            CheckOnArrowKey();

            timer = 0;
        }

        CheckOnCommandKey();
    }

    /// <summary>  方向キー押下時の処理 </summary>
    public void CheckOnArrowKey()
    {
        if (Input.GetKey(KeyCode.RightArrow))
        {
            idx++;
            // Wraps forward: from "END" (index 26), Right goes back to index 0.
            idx %= c.Length;

            CreateText();
            // The prompt appears only after the first arrow press, since nothing else in this
            // class writes codeSelectTest.
            codeSelectTest.text = "暗証番号は……\n\n" + choice + "\n\n『Space』文字選択　『Enter or END』決定　『Backspace』一文字消去";
        }
        else if (Input.GetKey(KeyCode.LeftArrow))
        {
            // Wraps backward: from index 0, Left goes to END at index 26.
            idx--;
            if (idx < 0)
            {
                idx = c.Length - 1;
            }

            CreateText();
            codeSelectTest.text = "暗証番号は……\n\n" + choice + "\n\n『Space』文字選択　『Enter or END』決定　『Backspace』一文字消去";
        }
    }

    /// <summary>  決定・消去キー押下時の処理 </summary>
    public void CheckOnCommandKey()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            AddCode();
            PrintCreateCodes();
        }
        else if (Input.GetKeyDown(KeyCode.Backspace))
        {
            RemoveOne();
            PrintCreateCodes();
        }
        else if (Input.GetKeyDown(KeyCode.Return))
        {
            // Enter behaves exactly like Space and appends the highlighted entry.
            AddCode();
            PrintCreateCodes();
        }
    }

    /// <summary>  現在の添え字を配列に格納する </summary>
    public void AddCode()
    {
        if (selectCount < CODE_MAX)
        {
            // Choosing END stores the word END as an entry, like any letter.
            createCodes[selectCount] = c[idx];
            selectCount++;
        }
    }

    /// <summary>  現在の配列の内容をテキストに表示する </summary>
    public void PrintCreateCodes()
    {
        string s = "";
        // Unfilled slots are null and add nothing when concatenated. For example, a, b and two
        // empty slots print as ab.
        for (int i = 0; i < createCodes.Length; i++)
        {
            s += createCodes[i];
        }

        inputCodeText.text = s;
    }

    /// <summary>  一つ減らす </summary>
    public void RemoveOne()
    {
        if (selectCount <= 0)
        {
            return;
        }

        selectCount--;
        // The slot is set to an empty string rather than null; both print as nothing.
        createCodes[selectCount] = "";
    }

    /// <summary>  現在の添え字から文字列を作る </summary>
    public void CreateText()
    {
        // For idx 2 this builds "a b [c] d … z END ", with a space after every entry, including
        // the last.
        choice = "";
        for (int i = 0; i < c.Length; i++)
        {
            if (i == idx)
            {
                choice += "[";
            }

            choice += c[i];

            if (i == idx)
            {
                choice += "]";
            }

            choice += " ";
        }
    }
}
