using static SceneBuilder;

/// <summary> TitleScene：はじめから・つづきから・設定・ギャラリー </summary>
public static class TitleScene
{
    public static void Build() => Title<TitleManager>(true);
}
