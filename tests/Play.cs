using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared world in its own working folder, where the save file is
/// written, and plays as a person would.
/// </summary>
public abstract class Play : IDisposable
{
    readonly string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly string previous = Directory.GetCurrentDirectory();

    protected Play()
    {
        Console.SetError(TextWriter.Null);
        Host.Reset();
        SceneList.Register();
        Directory.CreateDirectory(home);
        Directory.SetCurrentDirectory(home);
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(previous);
        Directory.Delete(home, true);
    }

    protected static string SavePath => Path.Combine(Directory.GetCurrentDirectory(), "SaveData", "data.txt");

    protected static void Load(string scene, float seconds = 2f)
    {
        Host.LoadScene(scene);
        Host.Run(seconds);
    }

    /// <summary> Presses a key for one frame (or holds it), then lets a second pass. </summary>
    protected static void Key(KeyCode key, float hold = 0f, float after = 1f)
    {
        Host.Press(key);
        Host.Step();
        Host.Run(hold);
        Host.Release(key);
        Host.Run(after);
    }

    protected static void Keys(KeyCode key, int times)
    {
        for (int i = 0; i < times; i++) Key(key);
    }

    protected static void Click(string name, float after = 1f)
    {
        var target = Host.Find(name);
        Assert.True(target != null, name + " is not shown");
        Host.Click(target);
        Host.Run(after);
    }

    /// <summary> Clicks the object and reads its lines one by one, pressing Return after each. </summary>
    protected static void Look(string name, params string[] lines)
    {
        Click(name);
        foreach (var line in lines)
        {
            Assert.Equal(line, Text("Text"));
            Key(KeyCode.Return);
        }
    }

    /// <summary> Hovering the button enlarges it, and leaving restores it. </summary>
    protected static void HoverEnlarges(string name)
    {
        Host.Enter(Host.Find(name));
        Assert.Equal(1.2f, Any(name).transform.localScale.x);
        Host.Exit(Host.Find(name));
        Assert.Equal(1f, Any(name).transform.localScale.x);
    }

    protected static bool Shown(string name) => Host.Find(name) != null;

    protected static GameObject Any(string name) => Host.All().First(go => go.name == name);

    protected static string Text(string name) => Any(name).GetComponent<Text>().text;

    protected static T Get<T>(string name) => Any(name).GetComponent<T>();

    protected static bool Flag(FLAG_ID id) => GameFlagManager.Instance.GetFlag(id);

    /// <summary> The sound source of BGM (0) or SE (1). </summary>
    protected static AudioSource Sound(int source) => Any("SoundManager").GetComponents<AudioSource>()[source];

    protected static string Item(int box) => Get<Image>("ItemBox" + box).sprite?.name;
}
