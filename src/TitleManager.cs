/*
 * Runs the title screen: starts the title BGM, maps the BGM and SE master volumes to and from two
 * sliders, scales buttons on hover, opens and closes the config panel with a cover that blocks
 * other UI, and records the gallery-release flag. New game and continue both schedule a BGM fade,
 * run a fade-out and load the Main scene in its callback. Continue goes ahead only if a SaveData
 * folder exists in the working directory.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class TitleManager : MonoBehaviour
{
    //　titlebutton
    [Header("Buttons")]
    [SerializeField]
    private GameObject[] buttons;

    //　Config開くボタン
    [Header("PanelAnimation")]
    [SerializeField]
    private CommandPanelAnimation panelAnimation;

    //　パネルを開いているときにUI等を非アクティブにさせるためのパネル
    [Header("CoverPanel")]
    [SerializeField]
    private GameObject coverPanel;

    //　スライダーゲームオブジェクト陣
    [Header("Sliders")]
    [SerializeField]
    private Slider[] sliders;

    //　ギャラリー開放中文字
    [Header("ReleaseGalleryText")]
    [SerializeField]
    private Text releaseText;

    //　フェードマネージャー
    [Header("FadeManager")]
    [SerializeField]
    private FadeManager fade;

    //　起動
    void Start()
    {
        SoundManager.Instance.PlayBGM(BGMSoundData.BGM.Title);

        // The slider value is volume / 2 * 10 truncated to int, the inverse of SetVolume: 1.0
        // gives 5 and reads back as 1.0, but 0.7 gives 3, which reads back as 0.6.
        sliders[0].value = (int)((SoundManager.Instance.bgmMasterVolume / 2) * 10);
        sliders[1].value = (int)((SoundManager.Instance.seMasterVolume / 2) * 10);

        // Restores the heart marker when the gallery was released earlier.
        if (GameFlagManager.Instance.GetFlag(FLAG_ID.RELEASE_GALLERY))
        {
            releaseText.color = new Color(255, 0, 0);
            releaseText.text = "♥";
        }
    }

    // OnPointer()
    public void OnPointer(int num)
    {
        // num indexes the buttons array, so each hover event must pass its own button's index.
        buttons[num].transform.localScale = new Vector2(1.2f, 1.2f);
    }
    // OffPointer()
    public void OffPointer(int num)
    {
        buttons[num].transform.localScale = new Vector2(1f, 1f);
    }

    //　パネルを開いている間もカーソル移動させたいのでコルーチンで動かさず直接動かす
    public void OpenConfigPanel()
    {
        panelAnimation.Open();
        coverPanel.SetActive(true);
    }
    //　閉じる
    public void CloseConfigPanel()
    {
        panelAnimation.Close();
        coverPanel.SetActive(false);
    }

    //===========================
    //
    //　ギャラリー解放時に呼ばれる
    //
    //===========================
    public void ClickReleaseGallery()
    {
        // すでに解放していたら引く
        if (GameFlagManager.Instance.GetFlag(FLAG_ID.RELEASE_GALLERY))
        {
            // Returning early keeps the sound from replaying once the flag is set.
            return;
        }

        //　音を鳴らす
        SoundManager.Instance.PlaySE(SESoundData.SE.GetItem);
        // ギャラリー開放フラグをtrueにする
        releaseText.color = new Color(255, 0, 0);
        releaseText.text = "♥";
        GameFlagManager.Instance.SetFlag(FLAG_ID.RELEASE_GALLERY, true);

    }

    //===========================
    //
    //　スライダー変更時に呼ばれる
    //
    //===========================
    public void SetVolume(int num)
    {
        //　newボリュームを設定 最大2に（10で設定が出来るので、10段階.10で割ると、0.2単位の差分になる)
        float newVolume = sliders[num].value * 2 / 10;

        //　bgm
        if (num == 0)
        {
            SoundManager.Instance.bgmMasterVolume = newVolume;
            // The BGM change reaches the playing source at once, while the SE volume is only read
            // at the next PlaySE.
            SoundManager.Instance.ResetBGMVolume();

            Debug.Log($"BGMの音量　{SoundManager.Instance.bgmMasterVolume}");
            return;
        }
        else if (num == 1)
        {
            SoundManager.Instance.seMasterVolume = newVolume;
            Debug.Log($"SEの音量　{SoundManager.Instance.seMasterVolume}");
        }
    }

    //　最初から
    public void ClickNewGame()
    {
        //　ここでbgmのフェードアウトが可能か？（継続処理が終わるまで待機してくれる）
        SoundManager.Instance.StopBGM(0.5f);
        // フェードアウトを実行し、処理完了後にメインシーンに移動する
        fade.DoFadeOut(60f, 1f,
             () => {
                 //　フェード終了したのでシーンチェンジ
                 SceneTransitionManager.Instance.GoToScene(SceneTransitionManager.SCENE_NAME.Main);
             }
        );

    }
    //　つづきから
    public void ClickContinue()
    {
        //　セーブフォルダが存在したら
        if (Directory.Exists(Path.Combine(Directory.GetCurrentDirectory(), "SaveData")))
        {
            // Starts the BGM fade 0.5 s later over the default 60 frames, while the screen fade
            // runs alongside.
            SoundManager.Instance.StopBGM(0.5f);

            // Set before the fade begins, so the flag is already true when the Main scene loads in
            // the callback.
            GameFlagManager.Instance.isLoadGame = true;

            // フェードアウトを実行し、処理完了後にメインシーンに移動する
            fade.DoFadeOut(60f, 1f,
                 () => {
                     //　フェード終了したのでシーンチェンジ
                     SceneTransitionManager.Instance.GoToScene(SceneTransitionManager.SCENE_NAME.Main);
                 }
            );

        }
        //　存在しない場合
        else
        {
            // Without the folder nothing else happens: no fade, no scene change, and the BGM keeps
            // playing.
            Debug.Log("セーブデータありません！");
        }
    }


}
