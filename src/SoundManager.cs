/*
 * Plays BGM and sound effects from inspector-filled lists of clip entries, scaling each by its own
 * volume and by global master volumes, with a single persistent SoundManager kept by Awake. BGM
 * can start after a delay through a coroutine. StopBGM with times schedules a fade: Invoke starts
 * Reduce, which lowers the BGM volume in equal steps once per frame and holds fadeloop false while
 * it runs. reduceLimitTime is shared between the scheduling call and the fade.
 */
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;

//==============================================================================
//
//　BGMデータの作成
//
//==============================================================================
[System.Serializable]
public class BGMSoundData
{
    public enum BGM
    {
        Title,
        Gallery,
        Tansaku,
        Event,
        Epilogue
    }

    /// <summary>
    /// Key PlayBGM matches on; with duplicates the first matching entry in the list wins.
    /// </summary>
    public BGM bgm;
    public AudioClip audioClip;
    //　ボリューム調整
    [Range(0,1)]
    public float volume = 1;

}



//==============================================================================
//
//　SEデータの作成
//
//==============================================================================
[System.Serializable]
public class SESoundData
{
    public enum SE
    {
        CursorMove,
        PressEnter,
        ReleaseGallery,
        GetItem,
        BrokePot,
        Doorknob,
        GetKey,
        OpenDoor,
        OpenDrawer,
        OpenSmallDrawer,
        CloseDrawer,
        CloseSmallDrawer,
        TakePaper,
        BreakPapaer,
        GetKeyPoint,
        PushSwitch,
        ClickPointer,
        DoorLock,
        PushButtonNumber,

        /// <summary>
        /// Count marker, not a sound: its value 19 equals the number of real members and bounds
        /// IntToSESoundData.
        /// </summary>
        SE_MAX
    }

    public SE se;
    public AudioClip audioClip;
    //　ボリューム調整
    [Range(0, 1)]
    public float volume = 1;

}



public class SoundManager : MonoBehaviour
{
    //===========================
    //　全体的音量
    //===========================
    public float masterVolume = 1f;

    public float bgmMasterVolume = 1f;
    /// <summary>
    /// Also read by MovieManager as the volume for video audio.
    /// </summary>
    public float seMasterVolume = 1f;

    //===========================
    //　全体的音量 em_
    //===========================
    public float eventMasterVolume = 1f;

    public static SoundManager Instance { get; private set; }

    //===========================
    //　BGM
    //===========================
    [Header("BgmAudioSouce")]
    [SerializeField]
    private AudioSource bgmAudioSouce;

    //===========================
    //　SE
    //===========================
    [Header("SeAudioSouce")]
    [SerializeField]
    private AudioSource seAudioSouce;

    //===========================
    //　Voice
    //===========================
    [Header("VoiceAudioSouce")]
    [SerializeField]
    private AudioSource voiceAudioSouce;

    //===========================
    //　賑やかしsound_jingle_move ?
    //===========================
    [Header("BgmFiles")]
    [SerializeField]
    private List<BGMSoundData> bgmSoundDatas = null;

    //===========================
    //　頻出音ヤツ（鳴る回数が多いヤツsound_jingle_kettei ?
    //===========================
    [Header("SeFiles")]
    [SerializeField]
    private List<SESoundData> seSoundDatas = null;


    //===========================
    //　BGMのフェードが終了したかどうか
    //===========================
    public bool fadeloop = true;

    //　事前に60までいれてある
    private float reduceLimitTime = 60f;

    public void Awake()
    {
        //　アウェーク関数の最初で、送る
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            return;
        }
        //　つぎのアウェーク関数が開始する前に、終了する
        Destroy(gameObject);
        return;
    }

    //===========================
    //
    //　ビージーエム再生
    //
    //===========================
    public void PlayBGM(BGMSoundData.BGM bgm)
    {
        //　bgmのフルネームとenumのbgmを比較し、同列ならその要素をgetする
        BGMSoundData data = bgmSoundDatas.Find(data => data.bgm == bgm);

        // List.Find returns null when no entry has this id, and reading audioClip then throws
        // NullReferenceException.
        bgmAudioSouce.clip = data.audioClip;
        // E.g. entry volume 0.8, bgmMasterVolume 0.5 and masterVolume 1 give 0.4.
        bgmAudioSouce.volume = data.volume * bgmMasterVolume * masterVolume;
        bgmAudioSouce.Play();

    }

    //==============================
    //
    //　bgm再生　時間指定
    //
    //==============================
    public void PlayBGM(BGMSoundData.BGM bgm, float time)
    {
        // Returns at once; the coroutine plays the BGM after time seconds.
        StartCoroutine(StartBGM(bgm, time));
    }
    //　指定した時間の後にBGMを再生
    private System.Collections.IEnumerator StartBGM(BGMSoundData.BGM bgm, float time)
    {
        yield return new WaitForSeconds(time);

        PlayBGM(bgm);

        yield return new WaitForSeconds(0.1f);
    }


    //==============================
    //
    //　BGM停止
    //
    //==============================
    public void StopBGM()
    {
        bgmAudioSouce.Stop();
    }
    //　止める時間と、止める時間にかける音量の変化量を整えられる BGM音消さんでも、はよう止めたいとき
    public void StopBGM(float starttime, float fadetime = 60f)
    {
        ReservReduceBGM(starttime, fadetime);
    }


    //==============================
    //
    //　BGMのボリュームを（現在のマスタボリュームとbgmのマスタボリュームの積）に戻す処理
    //
    //==============================
    public void ResetBGMVolume()
    {
        // Uses a fixed 0.5 base instead of the playing entry's volume, e.g. bgmMasterVolume 1.2
        // with masterVolume 1 gives 0.6.
        bgmAudioSouce.volume = 0.5f * bgmMasterVolume * masterVolume;
    }

    //==============================
    //
    //　BGMフェードアウト
    //
    //==============================
    //　指定した時間(リミットは60秒数フレーム)にボリュームを下げる処理
    public void ReservReduceBGM(float time, float limit = 60f)
    {
        // The limit is written to a field, so a second call before the delayed fade begins
        // replaces the step count the first call set.
        SetLimitTime(limit);
        // Invoke finds ReduceBGM by name and calls it after time seconds, so this string must
        // match the method name.
        Invoke("ReduceBGM", time);
    }
    //　指定した時間にボリュームを下げる処理
    private void ReduceBGM()
    {
        StartCoroutine(Reduce());
    }

    //　ボリューム減少処理（処理全体を制限ないで完成させる）
    private System.Collections.IEnumerator Reduce()
    {
        //　現在のボリューム
        float vol = bgmAudioSouce.volume;
        //　ボリューム減少させる値
        float decvol = vol / reduceLimitTime;
        // decvol splits the starting volume into reduceLimitTime steps and WaitUntil applies one
        // per frame, so volume 0.6 with limit 60 drops 0.01 per frame and reaches silence after
        // about 60 frames, not seconds.
        Debug.Log($"現在のボリューム{vol}　減少量{decvol}");
        //　フェードが終了していないのでfalse
        fadeloop = false;

        //　 ボリュームが下がらなくなるまでの間待機
        yield return new WaitUntil(() =>
        {
            vol -= decvol;

            // Act writes the new volume to the source every frame and returns true once vol is
            // zero or below, which ends the wait.
            bool isFinish = Act(vol);

            //　本処理終了を継続監視するweatUnitilは、継続処理に当たるAct(vol)の戻り値ひとつだけを引数に設定
            return isFinish;
        });
        //　リミットタイムを60にする
        reduceLimitTime = 60f;
        //　完了したら、せめてBGMが止まり切ってから次の操作ができるように待機する
        yield return new WaitForSeconds(0.1f);

    }
    //　リミット
    private void SetLimitTime(float time)
    {
        reduceLimitTime = time;
    }

    //　ボリュームを下げる関数　引数で与えた現在のボリューム値を操作し、bool値を返す
    private bool Act(float vol)
    {
        bool isFinish = false;
        if (vol <= 0f)
        {
            // Negative results are clamped to 0 before being applied; the parameter is a copy, so
            // Reduce's own vol is unaffected.
            vol = 0f;

            //　反転させる
            isFinish = true;

            //　WaitUntilで再度コルーチンを起こさないようにする
            fadeloop = true;
        }


        bgmAudioSouce.volume = vol;


        return isFinish;
    }
    //　フェードが終了したかどうか
    public bool isBGMFadeEnd()
    {
        // False from the start of Reduce until the volume reaches zero, so callers can poll it to
        // wait for a fade.
        return fadeloop;
    }

    //===========================
    //
    //　SE再生
    //
    //===========================
    public void PlaySE(SESoundData.SE se)
    {
        SESoundData data = seSoundDatas.Find(data => data.se == se);

        // As in PlayBGM, an id with no entry makes Find return null and this line throw
        // NullReferenceException.
        seAudioSouce.clip = data.audioClip;

        seAudioSouce.volume = data.volume * seMasterVolume * masterVolume;

        seAudioSouce.Play();
    }

    //　int型の値をsesounddataの列挙子に変換して返す
    public SESoundData.SE IntToSESoundData(int id)
    {
        //　列挙子の全要素数
        int size = (int)SESoundData.SE.SE_MAX;
        //　0より小さい時は
        if (id < 0)
        {
            //　エンターの音を返す
            return SESoundData.SE.PressEnter;
        }
        else if (id >= size)
        {
            return SESoundData.SE.PressEnter;
        }
        // In range the cast keeps the ordinal, e.g. 3 gives GetItem, while -1 or 25 have already
        // returned PressEnter.
        return (SESoundData.SE)id;
    }
}
