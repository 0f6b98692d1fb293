/*
 * Shows one character sprite on a panel and hides it, either at once or by fading its alpha over a
 * number of frames. The coroutine overloads step the alpha once per yield, so they must be run
 * with StartCoroutine or advanced by a caller once per frame. IntToIMAGE_TYPE turns a stored int
 * back into an IMAGE_TYPE, clamping bad values, before it reaches the sprite lookup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelManager : MonoBehaviour
{
    [Header("CharacterPanel")]
    [SerializeField]
    GameObject characterPanel;  //　瞬間表示用キャラクターパネル

    [Header("Image")]
    [SerializeField]
    Image image;    //瞬間表示用パネルのImageComponent

    [Header("CharacterSprite")]
    [SerializeField]
    Sprite[] sprites;   //瞬間表示用Sprite画像

    [Header("IMAGE_TYPE　※IDの確認用")]
    public IMAGE_TYPE IMGTYPE;  //IMAGE_ID型の仕様上IDを確認できないのでこの方法で

    //　あらかじめキャラクターのイベント管理EventMangerのIMAGE_TYPE型に絵を割り振っておくので、そのパラメータを渡してもらえれば良いです。
    public void SetSprite(IMAGE_TYPE type)
    {
        characterPanel.SetActive(true);
        Debug.Log("瞬間表示タイプです");   // デバッグログ
        // The enum value is used directly as the array index, so the order of the sprites set in
        // the editor must follow IMAGE_TYPE, and a value past the end of the array throws.
        image.sprite = sprites[(int)type];  // IMAGE_TYPEの型はそのままパネルのスプライト配列のIDに被っています。
        image.color = new Color(1f, 1f, 1f, 1f);    //α値を最大に
    }
    //　説明以下略
    public IEnumerator SetSprite(IMAGE_TYPE type, int time)
    {
        characterPanel.SetActive(true);
        Debug.Log($"徐々に表示するタイプです。表示タイムは{time}です");   // デバッグログ
        image.sprite = sprites[(int)type];
        float a = 0;    //α値
        // time counts yields (frames when run as a coroutine), not seconds: time 60 gives 4.25 per
        // step and reaches 255 after 60 steps; time 0 gives infinity, which the clamp below turns
        // into a single step to full alpha.
        float add = 255f / time;    //光度
        Debug.Log($"加算するα値は{add}");

        while (a < 255f)
        {
            a += add;
            // Clamping makes the last step land exactly on alpha 1 even when 255 is not a multiple
            // of add.
            if (a > 255f) a = 255f;
            Color c = new Color(1f, 1f, 1f, a / 255);
            image.color = c; 
            Debug.Log($"現在のα値は{a}");
            // Under StartCoroutine any plain value yielded here just waits one frame.
            yield return false; //　そのフレームは無視
        }

        yield return true;    //　イベント終了
    }
    public void HideSprite()
    {
        image.sprite = null;
        // The alpha is left at 1/255 rather than zero.
        image.color = new Color(1f, 1f, 1f, 1f / 255f);
        characterPanel.SetActive(false);
    }
    public IEnumerator HideSprite(int time)
    {
        Debug.Log($"徐々に表示するタイプです。表示タイムは{time}です");   // デバッグログ
        float a = 255f;
        // Same per-step rate as the fade-in, only subtracted, so a fade-out with the same time
        // takes the same number of frames.
        float add = 255f / time;    //光度
        Debug.Log($"加算するα値は{add}");

        while (a > 0f)
        {
            a -= add;
            if (a < 0f) a = 0f;
            Color c = new Color(1f, 1f, 1f, a / 255);
            image.color = c;    //　色を設定する
            Debug.Log($"現在のα値は{a}");
            yield return false; //　そのフレームは無視
        }
        // The sprite is cleared and the panel turned off only after alpha has reached zero.
        image.sprite = null;    //　画像を消す
        characterPanel.SetActive(false);
        yield return true;    //　次へ
    }

    //　int値からIMAGE_TYPE列挙体に変換してやるしかない…
    public IMAGE_TYPE IntToIMAGE_TYPE(int id){
        // Out-of-range ids below zero or at or above IMAGE_MAX fall back to NORMAL, so the sprite
        // index stays inside the enum range.
        if (id < 0) return IMAGE_TYPE.NORMAL;//　何かしらの形で失敗しててマイナスならNORMALが返ってきます
        if (id >= (int)IMAGE_TYPE.IMAGE_MAX) return IMAGE_TYPE.NORMAL;//　イベントシーン1,2,3だけ設定して置けば良いと思ってるので8以上は代入させないようにもできます。
        return (IMAGE_TYPE)id;
    }
}
