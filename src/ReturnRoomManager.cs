/*
 * Hides the object for the given NOW_IMAGE and re-shows a base object: index 0 for values up to 2,
 * otherwise index 2 when the NELL_SPEAKED flag is set or index 1 when it is not.
 */
using UnityEngine;

public class ReturnRoomManager : MonoBehaviour
{
    //　非アクティブにするオブジェクト
    [Header("非アクティブにするオブジェクト")]
    [SerializeField]
    private GameObject[] objects;

    //　戻る場所
    [Header("戻る場所")]
    [SerializeField]
    private GameObject[] baseObjects;

    //　戻ったときに見える台座の光を非表示にする
    public void DoNotActiveImage(NOW_IMAGE ni)
    {
        Debug.Log($"戻す要素番号{(int)ni}");
        if (ni == NOW_IMAGE.NONE)
        {
            Debug.Log("もう戻っています！");
            return;
        }


        if ((int)ni <= 2)
        {
            baseObjects[0].SetActive(true);
        }
        else {
            if (GameFlagManager.Instance.GetFlag(FLAG_ID.NELL_SPEAKED))
            {
                baseObjects[2].SetActive(true);
            }
            else {
                baseObjects[1].SetActive(true);
            }
        }
        

        
        // objects needs an entry at every NOW_IMAGE value passed here other than NONE.
        objects[(int)ni].SetActive(false);
    }
}
