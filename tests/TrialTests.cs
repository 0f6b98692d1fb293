/*
 * Plays the trial from its title through the opening, the room's clickable spots, the item boxes,
 * the keypad and the door, then through the ending video and back to the title. Input comes only
 * from keys, clicks and waits. Opening and OpenBox are shared steps. Most tests call Opening, then
 * press Return once before clicking the room. OpenBox enters the box code from that state and
 * reads through the lines that follow.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary> The trial version, from its title to its ending. </summary>
public class TrialTests : Play
{
    /// <summary> Loads the trial room and plays the opening through to the command panel. </summary>
    static void Opening()
    {
        // Four seconds covers the fade-in before the first line. The two Returns pass the two
        // welcome lines, and the last 1.5 seconds let the character panel fade out, matching the
        // timings checked in OpeningWelcomesThenOpensTheCommands.
        Load("TrialScene", 4f);
        Keys(KeyCode.Return, 2);
        Host.Run(1.5f);
    }

    static void Press(string button, int times)
    {
        // No wait follows each click, so a run of digit presses costs no play time.
        for (int i = 0; i < times; i++) Click(button, 0f);
    }

    static void OpenBox()
    {
        Look("Trial_ClickBoxKey", "キーパッドだ。");
        // Starting from all zeros, 7, 2 and 4 presses give the code 724.
        Press("Up0", 7);
        Press("Up1", 2);
        Press("Up2", 4);
        Click("Judge");
        Assert.True(Shown("Box_Open"));
        Assert.False(Shown("PushNumberPanel"));
        Assert.Equal("「開いた！」", Text("Text"));
        Keys(KeyCode.Return, 2);
    }

    [Fact]
    public void TitleConfigAndOneNewGameDuringTheFade()
    {
        Load("TrialTitleScene");
        Assert.Equal("Title", Sound(0).clip.name);
        HoverEnlarges("Config");
        Click("Config");
        // Slider values 2 and 10 give 0.4 and 2.0, so each step of either slider adds 0.2 to the
        // master volume.
        Get<Slider>("BgmSlider").value = 2;
        Get<Slider>("SeSlider").value = 10;
        Assert.Equal(0.4f, SoundManager.Instance.bgmMasterVolume, 3);
        Assert.Equal(2f, SoundManager.Instance.seMasterVolume, 3);
        Click("Close");
        Assert.False(Shown("ConfigPanel"));

        // The second click lands mid-fade. The alpha roughly doubling over the next equal wait
        // shows the fade keeps its pace instead of restarting, and one scene change follows.
        Click("NewGame", 0.25f);
        var alpha = Get<Image>("Fade").color.a;
        Click("NewGame", 0.25f);
        Assert.InRange(Get<Image>("Fade").color.a, alpha * 1.8f, alpha * 2.2f);
        Host.Run(2f);
        Assert.Equal("TrialScene", Host.SceneName);
    }

    [Fact]
    public void OpeningWelcomesThenOpensTheCommands()
    {
        // At one second the character panel is still hidden. A second later its image is partway
        // through fading in, and the first line shows at four seconds.
        Load("TrialScene", 1f);
        Assert.False(Shown("CharacterPanel"));
        Host.Run(1f);
        Assert.InRange(Get<Image>("CharacterImage").color.a, 0.01f, 0.99f);
        Host.Run(2f);
        Assert.StartsWith("この度は", Text("Text"));
        Key(KeyCode.Return);
        Assert.StartsWith("体験版は", Text("Text"));
        // A wait of only 0.3 seconds catches the image mid fade-out.
        Key(KeyCode.Return, 0f, 0.3f);
        Assert.InRange(Get<Image>("CharacterImage").color.a, 0.01f, 0.99f);
        Host.Run(1.5f);
        Assert.False(Shown("CharacterPanel"));
        Assert.Equal("Tansaku", Sound(0).clip.name);
        Assert.True(Shown("ポインタ") && Shown("見回す") && Shown("ItemOpenButton"));
    }

    [Fact]
    public void LookingAroundGivesTheHintForTheProgress()
    {
        Opening();
        // After the right arrow, each Return in the loop starts a look-around line, as the hint
        // checks show.
        Key(KeyCode.RightArrow);
        var progress = new[] { FLAG_ID.GET_1ST_NUMBER, FLAG_ID.BEDROOM_GET_BATTERY, FLAG_ID.BEDROOM_GET_DRIVER, FLAG_ID.GET_2ND_NUMBER };
        var hints = new[] { "「ここはどこだろう……？」", "「とりあえず、暗証番号を一つ手に入れたぞ」", "「番号はこれで二つめ……」",
                            "「これで箱を開ける番号は揃ったね」", "「これでこの部屋から出られるね」" };
        for (int i = 0; i < hints.Length; i++)
        {
            // One more progress flag is set before each look, so hint i is expected with the first
            // i flags set. For i = 2, the first number and the battery are set and the third line
            // shows.
            if (i > 0) GameFlagManager.Instance.SetFlag(progress[i - 1], true);
            Key(KeyCode.Return);
            Assert.Equal(hints[i], Text("Text"));
            while (Shown("TextPanel")) Key(KeyCode.Return);
            Assert.True(Shown("見回す"));
            Assert.Equal(COMMAND_STATE.SELECT, Trial_GameManager.Instance.commandState);
        }
    }

    [Fact]
    public void PointerClicksShowLinesNumbersAndMoveTheBox()
    {
        Opening();
        Key(KeyCode.Return);
        Look("Trial_ClickRoom", "気になるところはない。");
        Look("Trial_ClickTable", "埃一つ落ちていない。");
        Look("Trial_ClickTableUnder", "「テーブルの下に何かあるかな？」", "「…………何もない」");
        Look("Trial_ClickLight", "電球がぼんやりと光を放っている。");

        // The dark room with its number shows only until the next Return.
        Click("Trial_ClickSwitch");
        Assert.True(Shown("Room_LightOff"));
        Assert.Equal("「！　壁に数字が書いてあるぞ」", Text("Text"));
        Key(KeyCode.Return);
        Assert.False(Shown("Room_LightOff"));

        // The first look uncovers the left wall. A second look gives a different line, and the
        // wall stays uncovered.
        Look("Trial_ClickLeftWall", "「？　ここだけ壁の色が違うぞ……？」", "「壁紙の後ろに文字が書かれてる」");
        Assert.True(Shown("WallLeft_Uncover"));
        Assert.False(Shown("WallLeft_Cover"));
        Look("Trial_ClickLeftWall", "壁に数字が書かれている");
        Assert.True(Shown("WallLeft_Uncover"));

        // Three looks at the box give three different responses, and the third moves it. The moved
        // image lasts until the next Return, and by then the three flags are expected to be set.
        Look("Trial_ClickBox", "「頑丈そうな金庫だ」", "気になるところはない。");
        Look("Trial_ClickBox", "「重そうな金庫だ。なんでこんなところに置いてあるんだろう？」");
        Look("Trial_ClickBox", "金庫を動かした！");
        Assert.True(Shown("Box_Close_Moved"));
        Assert.False(Shown("Box_Close"));
        Keys(KeyCode.Return, 1);
        Assert.True(Shown("Box_Close"));
        Assert.True(Flag(FLAG_ID.BEDROOM_GET_BATTERY) && Flag(FLAG_ID.BEDROOM_GET_DRIVER) && Flag(FLAG_ID.GET_1ST_NUMBER));

        Key(KeyCode.Space, 0f, 0.05f);
        Key(KeyCode.Return);
        Assert.Equal(COMMAND_STATE.SELECT, Trial_GameManager.Instance.commandState);
    }

    [Fact]
    public void ItemBoxesSelectTheLetterCombineTheBatteryAndLoseItems()
    {
        Opening();
        Key(KeyCode.Return);
        var items = Get<Trial_ItemPanelManager>("Trial_ItemPanelManager");
        // Letter, battery and controller fill boxes 0 to 2 in order.
        foreach (var (name, image) in new[] { ("手紙", "letter"), ("電池", "battery"), ("リモコン", "controller") })
            items.SetItem(name, Resources.Load<Sprite>(image));
        items.OnClickItem(0);
        Assert.True(Any("ItemBox0Selected").activeSelf);
        // Combining the selected battery in box 1 with the controller moves the selection flag to
        // the controller. The key added next lands in box 1, so the battery's box is the one
        // freed.
        items.OnClickItem(1);
        items.Combine(2);
        Assert.False(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_BATTERY));
        Assert.True(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_CONTROLLER));
        items.SetItem("カギ", Resources.Load<Sprite>("key"));
        Assert.Equal("key", Item(1));

        items.LoseItem(ITEM_ID.CONTROLLER);
        Assert.False(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_CONTROLLER) || Any("ItemBox2Selected").activeSelf);
        Assert.Null(Item(2));
    }

    [Fact]
    public void KeypadWrapsJudgesAndOpensTheBox()
    {
        Opening();
        Key(KeyCode.Return);
        Look("Trial_ClickBoxKey", "キーパッドだ。");
        Assert.True(Shown("PushNumberPanel"));
        // Digits wrap: down from 0 gives 9 and up from 9 gives 0.
        Press("Down0", 1);
        Assert.Equal("9", Text("Digit0"));
        Press("Up0", 1);
        Assert.Equal("0", Text("Digit0"));
        // Three presses make 030, a wrong code. Digits keep their values through the message, and
        // only the Return button resets them to 0 while closing the pad.
        Press("Up1", 3);
        Click("Judge");
        Assert.Equal("「うーん、番号が違うみたいだ」", Text("Text"));
        Key(KeyCode.Return);
        Assert.Equal("3", Text("Digit1"));
        Click("Return");
        Assert.False(Shown("PushNumberPanel"));
        Assert.Equal("0", Text("Digit1"));

        // After the box opens, the key sits in box 0 and the second number flag is set. Looking
        // again gives the empty-box line.
        OpenBox();
        Assert.Equal("key", Item(0));
        Assert.True(Flag(FLAG_ID.GET_2ND_NUMBER));
        Look("Trial_ClickBoxKey", "「もう中には何も入ってない」");
    }

    [Fact]
    public void TheKeyOpensTheDoorAndTheEndingGoesBackToTheTitle()
    {
        Opening();
        Key(KeyCode.Return);
        Look("Trial_ClickDoor", "鍵がかかっている。", "「鍵を見つけないと……」");
        OpenBox();
        // The two E presses bracket choosing box 0, which holds the key from the box.
        Key(KeyCode.E);
        Click("ItemBox0");
        Key(KeyCode.E);
        Look("Trial_ClickDoor", "「開いた！」");
        Host.Run(3f);
        Assert.Equal(1f, Get<Image>("Fade").color.a);
        Assert.Equal("扉を抜けると、僕の意識は徐々に薄れていった。", Text("Text"));
        Key(KeyCode.Return);
        Assert.Equal("『変な夢だったなあ』\nぼんやりとする頭で、僕はそう思った……", Text("Text"));
        Key(KeyCode.Return);
        Host.Run(2f);
        // After the closing lines, the commands and item button are gone and the panel sits at y =
        // -1200.
        Assert.False(Shown("CommandParent") || Shown("ItemOpenButton"));
        Assert.Equal(-1200f, Any("Panel").transform.localPosition.y);

        // The first clip loops while its two lines are read. The second clip does not loop, and
        // 1.5 seconds after its line the video has stopped and the final text shows.
        var video = Get<VideoPlayer>("VideoPlayer");
        Assert.True(video.isPlaying && video.isLooping);
        Assert.Equal("ending0", video.clip.name);
        Assert.Equal("目を開けると、見慣れた天井が見えた。", Text("MovieText"));
        Key(KeyCode.Return);
        Assert.Equal("「……あれ？　ここは僕の部屋だ」", Text("MovieText"));
        Assert.Equal("Event", Sound(0).clip.name);
        Key(KeyCode.Return);
        Assert.Equal("ending1", video.clip.name);
        Assert.False(video.isLooping);
        Assert.Equal("窓の外では、朝の光がまぶしく輝いていた。", Text("MovieText"));
        Key(KeyCode.Return, 0f, 1.5f);
        Assert.False(video.isPlaying);
        Assert.StartsWith("体験版は以上となります。", Text("MovieText"));
        Key(KeyCode.Return, 0f, 2f);
        // Back at the title, progress is reset: the second number flag is false and the drawer
        // count is 0.
        Assert.Equal("TrialTitleScene", Host.SceneName);
        Assert.False(Flag(FLAG_ID.GET_2ND_NUMBER));
        Assert.Equal(0, GameFlagManager.Instance.GetVarible((int)VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN));
    }

    [Fact]
    public void NewGameFromTheTitleStartsTheTrialAfresh()
    {
        Load("TrialScene");
        var old = Trial_GameManager.Instance;
        Load("TrialTitleScene");
        Click("NewGame", 3f);
        Assert.Equal("TrialScene", Host.SceneName);
        // The manager from the first load now compares equal to null, and the new scene has its
        // own instance with no restart manager shown.
        Assert.True(old == null);
        Assert.True(Trial_GameManager.Instance != null);
        Assert.False(Shown("Trial_RestartManager"));
        // The opening replays and the room can be clicked as in a fresh start.
        Host.Run(3f);
        Keys(KeyCode.Return, 2);
        Host.Run(1.5f);
        Key(KeyCode.Return);
        Look("Trial_ClickRoom", "気になるところはない。");
    }
}
