/*
 * Plays a video through a RenderTexture shown on a RawImage, and can load a video clip and a
 * comma-separated text through Addressables. Start wires one RenderTexture into both the RawImage
 * and the VideoPlayer before playing. LoadText and LoadMovie each attach a Completed callback and
 * change state only when the load succeeds.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Video;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;

public class AssetTest : MonoBehaviour
{
    /// <summary>
    /// Addressable video clip that LoadMovie assigns to videoPlayer.clip once its load succeeds.
    /// </summary>
    [SerializeField]
    private AssetReference reference;

    //　再生するビデオプレイヤー
    [Header("再生するビデオプレイヤー")]
    [SerializeField]
    private VideoPlayer videoPlayer;

    //　映すテクスチャ
    [Header("動画を映すテクスチャ")]
    [SerializeField]
    private RenderTexture renderTexture;

    //　再生するスクリーン
    [Header("動画を再生するスクリーン")]
    [SerializeField]
    private RawImage rawImage;

    //　再生するテキストのアドレス
    [Header("ロードしたいテキスト")]
    [SerializeField]
    private AssetReference I_need_text;
    //　テキストたち
    [Header("テキスト")]
    [SerializeField]
    private string[] str;  

    //　起動
    private void Start()
    {
        Debug.Log(I_need_text.ToString());
        // The screen and the player must share one RenderTexture, so the frames the player writes
        // appear on the RawImage.
        rawImage.texture = renderTexture;
        videoPlayer.targetTexture = renderTexture;
        videoPlayer.Play();
    }


    //　テキストロード
    private void LoadText()
    {
        (Addressables.LoadAssetAsync<TextAsset>(I_need_text)).Completed += (op) =>
        {
            //　読み込めた場合
            if (op.Status == AsyncOperationStatus.Succeeded)
            {
                // Only CRLF pairs are stripped next, so a,b then CRLF then c becomes "a,bc", which
                // splits into "a" and "bc".
                string textdata = op.Result.text;

                //　改行コード削除
                textdata = textdata.Replace("\r\n", "");

                //　コンマ区切りで配列に格納する
                str = textdata.Split(",");

            }
        };
    }

    //　動画のロード
    private void LoadMovie()
    {
        //　読み込みをして
        (Addressables.LoadAssetAsync<VideoClip>(reference)).Completed += (op) =>
        {
            //　再生できる場合は再生
            if (op.Status == AsyncOperationStatus.Succeeded)
            {
                //　プレイヤーに新しく取得した動画を設定
                videoPlayer.clip = op.Result;

            }
        };
    }





}
