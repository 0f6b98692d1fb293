/*
 * Shows or hides the left and right navigation arrows, either by a lookup on the current location
 * or all together.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ArrowManager : MonoBehaviour
{
    [Header("LeftArrowImage")]
    [SerializeField]
    private GameObject leftArrow;
    [Header("RightArrowImage")]
    [SerializeField]
    private GameObject rightArrow;

    //  左矢印の表示・非表示状態
    //  0:左矢印
    //  1:右矢印
    private bool[,] activeTable = new bool[,]
    {
        {true, true },
        {true, false},
        {false,true }
    };

    /// <summary>
    /// The row is the integer value of locate: 0 shows both arrows, 1 only the left, and 2 only the
    /// right. Any other value throws IndexOutOfRangeException.
    /// </summary>
    public void UpdateArrows(LOCATE locate)
    {
        leftArrow.SetActive(activeTable[(int)locate, 0]);
        rightArrow.SetActive(activeTable[(int)locate, 1]);
    }

    public void SetActiveAllArrows(bool isActive)
    {
        leftArrow.SetActive(isActive);
        rightArrow.SetActive(isActive);
    }
}
