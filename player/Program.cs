using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// エンジンの代わりに動かすコンソールの起動：シーンを読み込み、入力行をキーとクリックにして、
/// 一行ごとに一秒ぶんのフレームを回し、画面を表示する
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        SceneList.Register();
        Host.LoadScene(args.Length > 0 ? args[0] : "TitleScene");
        Host.Step();
        var shown = Screen();
        Console.WriteLine(string.Join("\n", shown));

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") break;
            if (words[0] == "look")
            {
                shown = Screen();
                Console.WriteLine(string.Join("\n", shown));
                continue;
            }
            var error = Carry(words);
            if (error != null)
            {
                Console.WriteLine(error);
                continue;
            }
            var now = Screen();
            foreach (var gone in Minus(shown, now)) Console.WriteLine("- " + gone.TrimStart());
            foreach (var added in Minus(now, shown)) Console.WriteLine("+ " + added.TrimStart());
            shown = now;
        }
    }

    /// <summary> 一行を実行する。できないときはその理由を返し、何も変えない </summary>
    static string Carry(string[] words)
    {
        float number = 0;
        if (words.Length > 2 && !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) return "not a number: " + words[2];
        switch (words[0])
        {
            case "key":
                if (words.Length < 2 || !Enum.TryParse(words[1], out KeyCode key) || !Enum.IsDefined(key)) return "no such key: " + words.ElementAtOrDefault(1);
                Host.Press(key);
                Host.Step();
                Host.Run(number - Time.deltaTime);
                Host.Release(key);
                break;
            case "click":
            case "hover":
            case "leave":
            case "slide":
                var target = words.Length > 1 ? Host.Find(words[1]) : null;
                if (target == null || !OnScreen(target)) return "no such object: " + words.ElementAtOrDefault(1);
                if (words[0] == "click") Host.Click(target);
                else if (words[0] == "hover") Host.Enter(target);
                else if (words[0] == "leave") Host.Exit(target);
                else if (target.GetComponent<Slider>() is Slider slider && words.Length > 2) slider.value = number;
                else return "no slider and value: " + words[1];
                break;
            case "wait":
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) return "wait takes seconds";
                Host.Run(seconds);
                return null;
            default:
                return "unknown command: " + words[0];
        }
        Host.Run(1f);
        return null;
    }

    /// <summary> シーン名と、何かを見せている有効なオブジェクト、鳴っている音と動画 </summary>
    static List<string> Screen()
    {
        var lines = new List<string> { Host.SceneName };
        foreach (var root in Host.Roots) Show(root, 1, lines);
        foreach (var go in Host.All().Where(g => g.activeInHierarchy))
        {
            foreach (var source in go.GetComponents<AudioSource>())
                if (source.isPlaying) lines.Add($"  sound {source.clip?.name} volume {source.volume:0.00}");
            if (go.GetComponent<VideoPlayer>() is VideoPlayer video && video.isPlaying)
                lines.Add($"  video {video.clip?.name} volume {video.GetDirectAudioVolume(0):0.00}{(video.isLooping ? " loop" : "")}");
        }
        return lines;
    }

    static void Show(GameObject go, int depth, List<string> lines)
    {
        if (!go.activeSelf) return;
        var parts = new List<string>();
        if (go.GetComponent<Text>() is Text text) parts.Add($"\"{text.text.Replace("\n", "\\n")}\"" + Tint(text));
        if (go.GetComponent<Image>() is Image image) parts.Add("Image" + (image.sprite != null ? " " + image.sprite.name : "") + Alpha(image));
        if (go.GetComponent<RawImage>() is RawImage raw) parts.Add("RawImage" + (raw.texture != null ? " " + raw.texture.name : "") + Alpha(raw));
        if (go.GetComponent<Button>() != null) parts.Add("Button" + (go.transform.localScale.x != 1f ? $" x{go.transform.localScale.x:0.0}" : ""));
        if (go.GetComponent<Slider>() is Slider slider) parts.Add($"Slider {slider.value}");
        if (parts.Count > 0 && OnScreen(go)) lines.Add($"{new string(' ', depth * 2)}{go.name}: {string.Join(", ", parts)}");
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, lines);
    }

    //  画面（1920x1080、中心が原点）の中にあるか
    static bool OnScreen(GameObject go) => Math.Abs(go.transform.position.x) < 960 && Math.Abs(go.transform.position.y) < 540;

    //  白以外の文字色（0〜1 に丸めた値）
    static string Tint(Graphic g)
    {
        int Byte(float v) => (int)Math.Round(Math.Clamp(v, 0f, 1f) * 255);
        var rgb = $"#{Byte(g.color.r):X2}{Byte(g.color.g):X2}{Byte(g.color.b):X2}";
        return rgb == "#FFFFFF" ? "" : " " + rgb;
    }

    static string Alpha(Graphic g) => g.color.a < 1f ? $" a={g.color.a:0.00}" : "";

    static IEnumerable<string> Minus(List<string> a, List<string> b)
    {
        var rest = b.ToList();
        foreach (var line in a)
            if (!rest.Remove(line)) yield return line;
    }
}
