/*
 * Keeps one persistent instance that loads scenes by name: GoToScene maps a SCENE_NAME to
 * sceneNames by its ordinal, and ContinueStage maps a stage number to locateNames. Awake keeps the
 * first instance across scene loads and destroys any later copy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransitionManager : MonoBehaviour
{
    //　シーンの列挙リストと配列のインデックスを一致させる必要性あり
    public enum SCENE_NAME
    {
        Title,
        Main,
        Trial_Title,
        Trial_Main
    }
    public static SceneTransitionManager Instance { get; private set; }

    // シーンのファイル名、SCENE_NAH.NAMEと同順を保持する配列
    string[] locateNames = { "BedRoom" , "BathRoom" , "Hall"};
    /// <summary>
    /// Index i must name the scene for SCENE_NAME value i, e.g. Trial_Main (3) loads "TrialScene",
    /// and each name must be in the build's scene list.
    /// </summary>
    string[] sceneNames = { "TitleScene" , "MainStageScene" , "TrialTitleScene", "TrialScene" };


    //　アウェーク関数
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

    }//　End Of Awake()



    //===========================
    //
    //　シーンを順繰りに
    //
    //===========================
    public void GoToScene(SCENE_NAME scene)
    {
        SceneManager.LoadScene(sceneNames[(int)scene]);
    }

    //==========================
    //　実際にコンテニューできる場所のみに限定されるステージ番号
    public void ContinueStage(int stageNum)
    {
        // Valid stageNum values are 0 to 2, giving BedRoom, BathRoom or Hall; any other throws
        // IndexOutOfRangeException.
        SceneManager.LoadScene(locateNames[stageNum]);
    }

    //==============================================================================
    //
    //　体験版ラスト
    //
    //==============================================================================
    public void Trial_GoToTrialTitleScene()
    {
        SceneManager.LoadScene(sceneNames[(int)SCENE_NAME.Trial_Title]);
    }


}
