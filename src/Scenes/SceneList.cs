using UnityEngine;

/// <summary> ビルドに含めるシーン（SceneTransitionManager.sceneNames と同じ名前） </summary>
public static class SceneList
{
    public static void Register()
    {
        Host.RegisterScene("TitleScene", TitleScene.Build);
        Host.RegisterScene("MainStageScene", MainStageScene.Build);
        Host.RegisterScene("TrialTitleScene", TrialTitleScene.Build);
        Host.RegisterScene("TrialScene", TrialScene.Build);
    }
}
