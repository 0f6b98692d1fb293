using static SceneBuilder;

/// <summary> TrialTitleScene：体験版のタイトル（はじめから・設定） </summary>
public static class TrialTitleScene
{
    public static void Build() => Title<Trial_TitleManager>(false);
}
