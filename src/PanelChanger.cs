/*
 * Moves this object between three horizontal positions according to GameManager's current
 * location. The arrow handlers step that shared location one room at a time, HALL to BEDROOM to
 * BATHROOM and back, stopping at either end, and then MovePanel reads the pos row whose index is
 * the location's numeric value.
 */
using UnityEngine;

/// <summary>
/// Each pos row holds the local x and y for one location, indexed by its numeric value; a value
/// outside 0 to 2 throws IndexOutOfRangeException in MovePanel.
/// </summary>
public class PanelChanger : MonoBehaviour
{
    //　位置調整パネル（シーン外にあるので、シーン内の要素を移動させることで、疑似般的に表示ができる）
    [Header("PanelParent")]
    [SerializeField]
    private GameObject panel;

    // 移動設定配列
    private float[,] pos = new float[,]
    {
        { 0, 0},

        { -1200 , 0},
        { 1200 , 0},
    };


    //===========================
    //
    //  現在のステージから右に回ったときに呼ばれる処理
    //
    //===========================
    public void OnRightArrow()
    {
        //　現在のステージがホールのとき
        if (GameManager.Instance.locate == LOCATE.HALL)
        {
            //　番号0に移動
            GameManager.Instance.locate = LOCATE.BEDROOM;
        }
        //　寝室の時は
        else if (GameManager.Instance.locate == LOCATE.BEDROOM)
        {
            //　浴室に移動
            GameManager.Instance.locate = LOCATE.BATHROOM;
        }

        //　ステージ移動によるステージ群配置
        MovePanel();
    }
    //===========================
    //
    //  現在のステージから左に回ったときに呼ばれる処理
    //
    //===========================

    public void OnLeftArrow()
    {
        if (GameManager.Instance.locate == LOCATE.BATHROOM)
        {
            GameManager.Instance.locate = LOCATE.BEDROOM;
        }
        else if(GameManager.Instance.locate == LOCATE.BEDROOM)
        {
            GameManager.Instance.locate = LOCATE.HALL;
        }

        // MovePanel runs even when the location did not change, e.g. at HALL, which re-applies the
        // same position.
        MovePanel();
    }


    //===========================
    //
    //  現在のステージから下に回ったときに呼ばれる処理
    //
    //===========================
    public void OnDownArrow()
    {
    }


    //　トレーラシーンを上段に移動させる処理
    private void MovePanel()
    {
        //　今後の位置座標をvector2にアップキャスト
        Vector2 nextpos = new Vector2(pos[(int)GameManager.Instance.locate, 0], pos[(int)GameManager.Instance.locate, 1]);
        // 現trailerPanelをnextposの位置に移動する。
        transform.localPosition = nextpos;
    }
}
