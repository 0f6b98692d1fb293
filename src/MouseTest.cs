/*
 * Tracks the mouse position every frame and keeps an integer snapshot taken by SaveCursorPos for
 * the getters, e.g. (123.7, 45.2) becomes 123 and 45.
 */
using UnityEngine;

public class MouseTest : MonoBehaviour
{
    private Vector3 _mousePosition;

    private int _x;
    private int _y;

    void Update()
    {
        _Calc();
    }

    void _Calc()
    {
        _mousePosition = Input.mousePosition;
    }

    public void SaveCursorPos()
    {
        _x = (int)_mousePosition.x;
        _y = (int)_mousePosition.y;
    }

    public int GetCursorX()
    {
        return _x;
    }

    public int GetCursorY()
    {
        return _y;
    }
}
