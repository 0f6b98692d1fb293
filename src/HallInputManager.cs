/*
 * Shows keypad digits for a four-digit code. Each InputNumber call writes the pressed digit into
 * the next inputNumbers text slot until four are filled, after which further presses are ignored.
 * InputClear blanks all four slots and restarts at the first, so inputNumbers needs at least four
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class HallInputManager : MonoBehaviour
{
    [Header("InputNumbers")]
    [SerializeField] Text[] inputNumbers;

    [Header("InputObject")]
    [SerializeField] GameObject inputObject;

    [Header("SuccessObject")]
    [SerializeField] GameObject successObject;

    //  暗証番号の数
    private static readonly int INPUT_MAX = 4;

    //  入力した数字の数
    private int inputCount;

    void Start()
    {
        
    }

    /// <summary>  押下した番号をテキストに表示する </summary>
    public void InputNumber(string number)
    {
        if (inputCount >= INPUT_MAX)
        {
            return;
        }

        inputNumbers[inputCount].text = number;

        inputCount++;
    }

    /// <summary>  入力した番号を消す </summary>
    public void InputClear()
    {
        for (int i = 0; i < INPUT_MAX; i++)
        {
            inputNumbers[i].text = "";
        }

        inputCount = 0;
    }
}
