using UnityEngine;

public class TESTSCRIPT : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {

        // Logs cursor visibility every frame, so it floods the console while active.
        Debug.Log($"マウスの表示状態は　{Cursor.visible}");
    }
}
