/*
 * Holds one event's video clips, dialogue lines and per-clip loop flags, all loaded through
 * Addressables, plus a cursor into the clips and one into the lines. Start sizes the clip array
 * and starts three coroutines that load side by side, and each stores its result only on success.
 * Readers then use the data by index: GetMovie returns the current clip and advances, and GetText
 * and IsEndOfText read the line cursor that AddCurrentTexteNo moves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.Video;
using System;
using System.Linq;
/// <summary>
/// どの動画も、アドレスで取得が出来る状態にしておく
/// regionにして使いやすいところからかけるようにしておくと便利
/// </summary>
public class MovieData :MonoBehaviour
{
    //　ムービーリスト アドレスファイル配列
    [Header("動画のアドレス")]
    [SerializeField]
    private AssetReference[] movieReferences;

    //　レスポンスリスト　アドレスファイル
    [Header("本文のアドレス")]
    [SerializeField]
    private AssetReference textReference;
    //　コンフィグリスト　アドレスファイル
    [Header("設定のアドレス")]
    [SerializeField]
    private AssetReference configReference;

    // この使用をするのに応じて使うファイル
    //　コンフィグ
    [SerializeField]
    private bool[] loopConfig;

    //　セリフ
    [SerializeField]
    private string[] movieTexts;

    //　メインの動画
    [SerializeField]
    private VideoClip[] movies;

    //　現在使用している、メインの動画番号
    public int currentMovieNo { get; private set; }
    //　現在使用している、セリフ用の動画番号
    public int currentTextNo { get; private set; }


    // Start is called before the first frame update
    void Start()
    {
        currentMovieNo = currentTextNo = 0;
        // Sized before loading so LoadMovie can store each clip at its reference's index, keeping
        // clip i paired with loop flag i.
        movies = new VideoClip[movieReferences.Length];
        LoadDatas();


    }
    //　データロード
    private void LoadDatas()
    {
        StartCoroutine(LoadMovie());
        StartCoroutine(LoadText());
        StartCoroutine(LoadConfig());

    }

    //　動画読み込み
    private IEnumerator LoadMovie()
    {
        //　アドレスで指定した動画データの数だけ
        for (int i = 0; i < movieReferences.Length; ++i)
        {
            //　読み込み
            var handle = Addressables.LoadAssetAsync<VideoClip>(movieReferences[i]);
            yield return handle;
            //　読み込みができたら
            if (handle.Status == AsyncOperationStatus.Succeeded)
            {
                movies[i] = handle.Result;
            }
        }

    }

    //　レスポンス読み込み
    private IEnumerator LoadText()
    {
        //　変数：　　　型: 　　　依存テキスト  = アドレス可能なリソースからテキストを非同期ロード
        AsyncOperationHandle<TextAsset> handle = Addressables.LoadAssetAsync<TextAsset>(textReference);

        yield return handle;
        //　ロード完了
        if (handle.Status == AsyncOperationStatus.Succeeded)
        {
            string textdata = handle.Result.text;

            //　改行コード削除
            textdata = textdata.Replace("\r\n", "");

            //　コンマ区切りで配列に格納する
            movieTexts = textdata.Split(",");

        }

    }
    //　コンフィグ読み込み
    private IEnumerator LoadConfig()
    {
        //　ローカル変数　tmp コンフィグファイル
        var strs = new string[] { };
        //　変数：　　　型: 　　　依存コンフィグテキスト  = アドレス可能なリソースからテキストを非同期ロード
        var handle = Addressables.LoadAssetAsync<TextAsset>(configReference);
        yield return handle;
        //　ロード完了
        if (handle.Status == AsyncOperationStatus.Succeeded)
        {
            //　改行コード削除 同時にコンマで区切る
            strs = handle.Result.text.Replace("\r\n", "").Split(",");

            //　パース後の格納先配列を用意
            loopConfig = new bool[strs.Length];

            //　パースして格納
            for (int i = 0; i < strs.Length; i++)
            {
               // bool.Parse accepts only true or false in any letter case and throws
               // FormatException otherwise, so an empty field, such as one after a trailing comma,
               // stops the coroutine with loopConfig only partly filled.
               loopConfig[i] = bool.Parse(strs[i]);
            }
        }
    }

    //　現在の動画を取ってくるだけの関数
    public VideoClip GetMovie()
    {
        var movie = movies[currentMovieNo];
        // Advancing after the read makes each call hand out the next clip, so MovieManager.SetLoop
        // must call IsLoop before this to match the clip returned.
        AddCurrentMovieNo();

        return movie;
    }

    //　セリフが終了したかどうか
    public bool IsEndOfText()
    {
        // True once AddCurrentTexteNo has pushed the cursor to Length, the one value past the last
        // line that it allows.
        return currentTextNo >= movieTexts.Length;
    }
    public string GetText()
    {
        //　index out range前の処理　要素数よりでかい数が来たら、最後の要素を返す
        int index = Math.Min(currentTextNo, movieTexts.Length - 1);
        // With 5 lines and currentTextNo 5, index is min(5, 4) = 4, so the last line is returned
        // again.
        return movieTexts[index];
    }

    //　コンフィグ読み取り
    public bool IsLoop()
    {
        // Indexed by the clip cursor, so it needs at least as many loop flags as there are clips.
        return loopConfig[currentMovieNo];
    }

    //　現在の動画番号初期化
    public void InitCurrentMovieNo()
    {
        currentMovieNo = 0;
    }
    public void InitCurrentTextNo()
    {
        currentTextNo = 0;
    }
    //　次の動画へ
    private void AddCurrentMovieNo()
    {
        // Clamped to the last clip: with 3 clips, index 2 stays 2, so the final clip repeats on
        // further GetMovie calls.
        int next = currentMovieNo + 1;

        //　index out range防止のため、数を超えさせないようにする
        currentMovieNo = Math.Min(next, movies.Length - 1);
    }

    //　次のセリフへ
    public void AddCurrentTexteNo()
    {
        // Unlike the clip cursor this may reach Length, which IsEndOfText uses as the end marker;
        // with 5 lines, 4 becomes 5 and 5 stays 5.
        int next = currentTextNo + 1;

        //　index out range防止のため、数を超えさせないようにする
        currentTextNo = Math.Min(next, movieTexts.Length);
    }



}
