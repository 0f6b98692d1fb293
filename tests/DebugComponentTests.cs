/*
 * Unit tests that put each debug component on a new object, wire its fields by hand and step the
 * host frame loop. They then check what the component leaves behind: a loaded sprite name,
 * directory texts and a created folder, whole-pixel cursor coordinates, logged cursor visibility
 * lines, and a video bound to a render texture.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary> The debug components, put on an object and set up as a scene file would. </summary>
public class DebugComponentTests : Play
{
    [Fact]
    public void LoadItemTestShowsTheHammer()
    {
        var test = new GameObject("LoadItemTest").AddComponent<LoadItemTest>();
        test.img = new GameObject("Image").AddComponent<Image>();
        test.OnClickButton();
        Assert.Equal("hammer", test.img.sprite.name);
    }

    [Fact]
    public void LoadTestShowsAndCreatesTheSaveFolder()
    {
        var test = new GameObject("LoadTest").AddComponent<LoadTest>();
        test.currentDirectoryText = new GameObject("Current").AddComponent<Text>();
        test.savedataDirectoryText = new GameObject("SaveData").AddComponent<Text>();
        test.createDirectoryText = new GameObject("Create").AddComponent<Text>();
        // One Step runs the new component's Start and then its Update, so its texts are filled in
        // before the first assertions read them.
        Host.Step();
        Assert.Equal(Directory.GetCurrentDirectory(), test.currentDirectoryText.text);
        Assert.Equal("Not Exisits directory...", test.savedataDirectoryText.text);
        test.Save();
        Assert.Equal("Create Directory!", test.createDirectoryText.text);
        Assert.True(Directory.Exists(Path.Combine(Directory.GetCurrentDirectory(), "SaveData")));
        test.Save();
        Assert.Equal("Directory has been created already...", test.savedataDirectoryText.text);
    }

    [Fact]
    public void MouseTestKeepsTheSavedPositionInWholePixels()
    {
        var test = new GameObject("MouseTest").AddComponent<MouseTest>();
        // The saved position is expected to be cut to whole pixels, not rounded: 12.7 gives 12,
        // not 13. It also stays at 12 and 30 after the mouse moves on, until SaveCursorPos is
        // called again.
        Host.MoveMouse(12.7f, 30.2f);
        Host.Step();
        test.SaveCursorPos();
        Host.MoveMouse(100f, 200f);
        Host.Step();
        Assert.Equal((12, 30), (test.GetCursorX(), test.GetCursorY()));
        test.SaveCursorPos();
        Assert.Equal((100, 200), (test.GetCursorX(), test.GetCursorY()));
    }

    [Fact]
    public void TestScriptLogsTheCursorEveryFrame()
    {
        var log = new StringWriter();
        // The stub's Debug writes to standard error, so swapping Console.Error captures the log
        // and yields exactly one line per Step.
        Console.SetError(log);
        new GameObject("TESTSCRIPT").AddComponent<TESTSCRIPT>();
        Host.Step();
        Cursor.visible = false;
        Host.Step();
        Assert.Equal(new[] { "マウスの表示状態は　True", "マウスの表示状態は　False" }, log.ToString().TrimEnd().Split(Environment.NewLine));
    }

    [Fact]
    public void AssetTestPlaysIntoItsRenderTexture()
    {
        var log = new StringWriter();
        Console.SetError(log);
        var go = new GameObject("AssetTest");
        var texture = new RenderTexture(16, 16, 0);
        var video = go.AddComponent<VideoPlayer>();
        var screen = new GameObject("Screen").AddComponent<RawImage>();
        SceneBuilder.Add<AssetTest>(go, "videoPlayer", video, "renderTexture", texture, "rawImage", screen,
            "I_need_text", new AssetReference("Movie/ending.txt"));
        Host.Step();
        // The stub's AssetReference keeps the given string as its address, so the log is expected
        // to name that path after one Step.
        Assert.Contains("Movie/ending.txt", log.ToString());
        Assert.Same(texture, screen.texture);
        Assert.Same(texture, video.targetTexture);
        Assert.True(video.isPlaying);
    }
}
