/*
 * Plays an event scene: a run of video clips with dialogue lines taken from the MovieData chosen
 * by eventSceneNum, then a closing message and a return to the trial title scene. StartMovie sets
 * the volume, loads and plays the first clip and starts ReadText, which calls ReadLine once per
 * frame until MovieData reports the lines are used up. ReadLine treats the line "@n" as a switch
 * to the next clip and "@b" as a BGM cue, and any other line stays on screen until a confirm key
 * is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using UnityEngine.ResourceManagement.AsyncOperations;


public class MovieManager : MonoBehaviour
{ 
    //　動画データ  
    // viewNo,Eventnoで構成されているため、EventNoを使えばその動画を呼び出すことができる。
    [Header("MovieData")]
    [SerializeField]
    private MovieData[] movieDatas;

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

    //　テクスチャ初期化用の画素を持つカメラ
    [Header("スクリーンのテクスチャを初期化する為の仮カメラ")]
    [SerializeField]
    private Camera renderInitializeCamera;

    //　テキストパネルの親要素
    [Header("TextUIを管理する親オブジェクト（パネル）")]
    [SerializeField]
    private GameObject textParentObject;

    //　テキストパネル
    [Header("TextUIオブジェクト")]
    [SerializeField]
    private Text textObject;

    //　再生するイベントシーンの番号
    [Header("再生するイベントシーンの番号")]
    [SerializeField]
    private int eventSceneNum;

    //　スクリーンを開く（可視）
    public void OpenScreen()
    {
        rawImage.color = new Color(255, 255, 255);
    }
    //　スクリーンを閉じる（不可視）
    public void CloseScreen()
    {
        rawImage.color = new Color(0, 0, 0);
    }


    //　動画を停止させる処理と、付随処理
    public void StopMovie()
    {
        //　動画止める
        videoPlayer.Stop();
      
        // The initialize camera is on only while no video plays; StartMovie turns it off again.
        renderInitializeCamera.gameObject.SetActive(true);    
        
        CloseScreen();
    }

    //　動画の再生
    public void StartMovie()
    {
        //　動画再生時のボリュームは、sm.se
        var volume = SoundManager.Instance.seMasterVolume;

        videoPlayer.SetDirectAudioVolume(0, volume);

        renderInitializeCamera.gameObject.SetActive(false);

        // SetNextMovie consumes the first clip here, so the first "@n" line later moves on to the
        // second clip.
        SetNextMovie();
        OpenScreen();
        PlayMovie();

        textObject.text = movieDatas[eventSceneNum].GetText();

        //　動画再生中のテキスト（エッタデータ。．レスポンス）読み込み
        StartCoroutine(ReadText());
    }

    //　テキスト　再生　一行ずつ実行していく
    public IEnumerator ReadText()
    {
        Debug.Log("In__ReadText()");
        //　終了するまで行数を読む
        yield return new WaitUntil(() =>
        {
            // WaitUntil evaluates this lambda once per frame, so ReadLine runs every frame and the
            // wait ends in the frame the line cursor reaches the end.
            ReadLine();


            //　まだ読む行があるか
            return IsEndOfText();
        });


        //　テキストを空に

        textObject.text = "";

        Debug.Log("OUT__WaitUntill()");
        //　今の画像と動画終了したことにしてフェードアウト
        Trial_GameManager.Instance.FadeOut();


        Debug.Log("ReadText() __FadeOutEnd");

        // The BGM fade starts after 0.1 s and lowers the volume in equal steps over 90 frames.
        SoundManager.Instance.StopBGM(0.1f, 90f);

        StopMovie();

        Trial_GameManager.Instance.FadeIn();

        //　ここから本テキスト
        yield return new WaitForSeconds(1f);

        textObject.text = "体験版は以上となります。\n気に入って頂けたのなら、製品版の購入を検討頂ければ幸いです。";
        yield return new WaitForSeconds(0.1f);

        yield return new WaitUntil(() =>
        {
            return IsPressedEnter();
        });

        Trial_GameManager.Instance.FadeOut();
        Debug.Log("タイトルに戻る");

        yield return new WaitForSeconds(1f);
        // Flags and variables are reset before the scene change, so the trial title scene starts
        // from initial values.
        GameFlagManager.Instance.InitAllFlags();             // フラグ初期化
        GameFlagManager.Instance.InitAllVariables();         //プレイヤ情報を変数情報初期化

        //　シーン移動
        SceneTransitionManager.Instance.Trial_GoToTrialTitleScene();

        yield return true;
    }

    private void ReadLine()
    {
        //　まだ残っている行があるなら取ってくる
        string text = movieDatas[eventSceneNum].GetText();

        //　特殊指示が来た場合は処理施工
        if (text == "@n")
        {
            // After the clip switch the cursor skips the "@n" marker; the line fetched here is
            // drawn by the next frame's ReadLine call, since this branch sets no text.
            SetNextMovie();
            PlayMovie();
            movieDatas[eventSceneNum].AddCurrentTexteNo();
            text = movieDatas[eventSceneNum].GetText();
        }
        else if (text == "@b")
        {
            //　BGMを途中で流し始める
            SoundManager.Instance.PlayBGM(BGMSoundData.BGM.Event, 0.1f);
            // The delayed PlayBGM starts the Event BGM 0.1 s later, and the marker line is skipped
            // without being shown.
            movieDatas[eventSceneNum].AddCurrentTexteNo();
            text = movieDatas[eventSceneNum].GetText();
        }
        //　指示がない場合　普通の本文を画面に映し出す
        else
        {
            //　行を画面に映し出す
            textObject.text = text;

            //　エンターで消える
            if (IsPressedEnter())
            {
                // GetKeyDown is true only in the frame the key goes down, so a held key advances
                // one line, not one per frame.
                movieDatas[eventSceneNum].AddCurrentTexteNo();
            }
        }


    }

    //　[エンター]が押されたかどうか
    private bool IsPressedEnter()
    {
        return (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.X) );
    }

    //　現在の番号の要素読めているかどうか
    private bool IsEndOfText()
    {
        return movieDatas[eventSceneNum].IsEndOfText();
    }

    //　動画再生
    private void PlayMovie()
    {
        videoPlayer.Play();
    }
    //　次の動画取得
    private void SetNextMovie()
    {
        // SetLoop must run before GetMovie, which advances the clip cursor; e.g. at cursor 0 both
        // the loop flag and the clip come from index 0.
        SetLoop();
        var movie = movieDatas[eventSceneNum].GetMovie();
        videoPlayer.clip = movie;
        rawImage.texture = renderTexture;
        videoPlayer.targetTexture = renderTexture;
    }

    //　ループ再生　設定
    private void SetLoop()
    {
        videoPlayer.isLooping = movieDatas[eventSceneNum].IsLoop();
    }

}
