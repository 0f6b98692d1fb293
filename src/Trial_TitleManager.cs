/*
 * Runs the title screen. It starts the title BGM, enlarges buttons under the pointer, and opens
 * and closes the config panel together with a cover panel. Two sliders map to the BGM and SE
 * master volumes. New Game discards any earlier Trial_GameManager, stops the BGM, fades out and
 * then loads the main trial scene.
 */
using UnityEngine;
using UnityEngine.UI;

//ボタンの管理
	//ポインタが乗ったら拡大して返すメソッド

public class Trial_TitleManager : MonoBehaviour
{
    [Header("Buttons")]
    [SerializeField] private GameObject[] buttons = { };


    [Header("PanelAnimation")]
    [SerializeField] private CommandPanelAnimation panelAnimation = null;


    [Header("CoverPanel")]
    [SerializeField] private GameObject coverPanel = null;

    [Header("Sliders")]
    [SerializeField] private Slider[] sliders = { };

    [Header("FadeManager")]
    [SerializeField] private FadeManager fade = null;

    /// <summary>
    /// Set on the first New Game press so that later clicks during the fade return early.
    /// </summary>
    bool isPushedNewGame;

    void Start()
    {
        //BGMを鳴らす
        SoundManager.Instance.PlayBGM(BGMSoundData.BGM.Title);

        //スライダーの初期化
        sliders[0].value = (int)(SoundManager.Instance.bgmMasterVolume / 2f * 10f);
        sliders[1].value = (int)(SoundManager.Instance.seMasterVolume / 2f * 10f);

        isPushedNewGame = false;
    }


    /// <summary>
    /// ポインタの当たり判定に入ったボタンを拡大する
    /// </summary>
    /// <param name="num"></param>
    public void OnPointer(int num)
    {
        // num indexes buttons, so each button's pointer events pass its own position in that
        // array.
        buttons[num].transform.localScale = new Vector2(1.2f, 1.2f);
    }


    /// <summary>
    /// ポインタが離れたボタンを元に戻す
    /// </summary>
    /// <param name="num"></param>
    public void OffPointer(int num)
    {
        buttons[num].transform.localScale = new Vector2(1, 1);
    }


    /// <summary>
    /// コンフィグパネルを開く
    /// </summary>
    public void OpenConfigPanel()
    {
        //コンフィグパネルを開く
        panelAnimation.Open();

        //カバーパネルを表示
        coverPanel.SetActive(true);
    }


    /// <summary>
    /// コンフィグパネルを閉じる
    /// </summary>
    public void CloseConfigPanel()
    {
        //コンフィグパネルを閉じる
        panelAnimation.Close();

        //カバーパネルを非表示
        coverPanel.SetActive(false);
    }


    /// <summary>
    /// 音量を設定する
    /// </summary>
    /// <param name="num">音量を割り振られた番号0は背景音
    /// 1は効果音</param>
    public void SetVolume(int num)
    {
        //スライダーの値計算上の値に置き換え
        float volume = (sliders[num].value * 2f) / 10f;

        //BGMの音量を変更
        if (num == 0)
        {
            // Only the BGM branch calls ResetBGMVolume after storing the value; the SE branch only
            // assigns it.
            SoundManager.Instance.bgmMasterVolume = volume;
            SoundManager.Instance.ResetBGMVolume();
            Debug.Log($"BGMの音量　{SoundManager.Instance.bgmMasterVolume}");
        }

        //SEの音量を変更
        else if (num == 1)
        {
            SoundManager.Instance.seMasterVolume = volume;
            Debug.Log($"SEの音量　{SoundManager.Instance.seMasterVolume}");
        }
    }

    /// <summary>
    /// ニューゲームボタンを押して、フェードアウトして、ゲーム本編へ
    /// </summary>
    public void ClickNewGame()
    {
        if (isPushedNewGame) return;
        //前のゲームの情報を持っていたらdestroy
        if (Trial_GameManager.Instance != null) Destroy(Trial_GameManager.Instance);

        //フェードアウトする
        isPushedNewGame = true;

        SoundManager.Instance.StopBGM(0.1f, 90);

        // The scene load is passed to the fade as a callback instead of being called directly.
        fade.DoFadeOut(60, 1f, () =>
        {
            //Sceneの移動
            SceneTransitionManager.Instance.GoToScene(SceneTransitionManager.SCENE_NAME.Trial_Main);
        });
    }
}
