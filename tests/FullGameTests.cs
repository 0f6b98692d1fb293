/*
 * End-to-end scenarios that load the title or main stage scene through the host and play it with
 * key presses, clicks and timed runs. They then check scene names, shown objects, texts, volumes,
 * flags, variables, items and the save file. Within a scenario each step starts from the state the
 * earlier ones left, so the order of calls is part of what is tested. Pointer, Back and SelectItem
 * bundle common key sequences, and Boxes builds a full five-box list for LoadItems.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary> The full game, played from its scenes with keys and clicks. </summary>
public class FullGameTests : Play
{
    /// <summary>
    /// Return turns pointer mode on, which hides the command bar and arrows until Space brings them
    /// back (see the arrow-key scenario).
    /// </summary>
    static void Pointer() => Key(KeyCode.Return);

    /// <summary> Leaves pointer mode and chooses 戻る. </summary>
    static void Back()
    {
        Key(KeyCode.Space);
        // In a close-up 戻る appears once pointer mode is left, and RightArrow moves the highlight
        // onto it.
        Key(KeyCode.RightArrow);
        Key(KeyCode.Return);
    }

    static void SelectItem(int box)
    {
        // The box is clicked between two presses of E, and afterwards that box's item is the
        // selected one, as the hammer flag shows after SelectItem(0).
        Key(KeyCode.E);
        Click("ItemBox" + box);
        Key(KeyCode.E);
    }

    [Fact]
    public void TitleHoverConfigVolumesAndGallery()
    {
        Load("TitleScene");
        Assert.True(Sound(0).isPlaying);
        Assert.Equal("Title", Sound(0).clip.name);

        HoverEnlarges("Continue");

        Click("Config");
        Assert.True(Shown("ConfigPanel") && Shown("CoverPanel"));
        // Slider value 8 gives a BGM master volume of 1.6 and 3 gives an SE master volume of 0.6,
        // which is 0.2 per step in both cases. The title music then plays at 0.8, half of 1.6.
        Get<Slider>("BgmSlider").value = 8;
        Get<Slider>("SeSlider").value = 3;
        Assert.Equal(1.6f, SoundManager.Instance.bgmMasterVolume, 3);
        Assert.Equal(0.8f, Sound(0).volume, 3);
        Assert.Equal(0.6f, SoundManager.Instance.seMasterVolume, 3);
        Click("Close");
        Assert.False(Shown("ConfigPanel") || Shown("CoverPanel"));

        Click("Gallery");
        Assert.Equal("♥", Text("ReleaseText"));
        Assert.True(Flag(FLAG_ID.RELEASE_GALLERY));
        Assert.Equal(0.6f, Sound(1).volume, 3);
        // The second click must still give 0.6 after seMasterVolume is written directly, so that
        // write is expected not to reach the effect's volume.
        SoundManager.Instance.seMasterVolume = 2f;
        Click("Gallery");
        Assert.Equal(0.6f, Sound(1).volume, 3);
    }

    [Fact]
    public void NewGameFadesIntoTheStage()
    {
        Load("TitleScene");
        Click("NewGame", 0.5f);
        Assert.True(Get<Image>("Fade").color.a > 0f);
        Assert.False(Get<FadeManager>("FadeManager").IsFadeEnd());
        // Host.Run steps round(seconds × 60) frames, so 1.6 s is 96 frames and the following 1.5 s
        // is 90.
        Host.Run(1.6f);
        Assert.Equal("MainStageScene", Host.SceneName);
        Assert.True(Get<Image>("Fade").color.a > 0.5f);
        Host.Run(1.5f);
        Assert.Equal(0f, Get<Image>("Fade").color.a);
        Assert.True(Shown("BedRoom") && Shown("ポインタ"));
    }

    [Fact]
    public void ArrowKeysPassOverTheHiddenReturnAndPointerModeComesBack()
    {
        Load("MainStageScene");
        Key(KeyCode.RightArrow);
        // A red channel of at least 1 marks the highlighted command. One RightArrow from ポインタ
        // lands on セーブ because the hidden 戻る is skipped.
        Assert.True(Get<Text>("セーブ").color.r >= 1f);
        Assert.True(Get<Text>("ポインタ").color.r < 1f);
        Key(KeyCode.LeftArrow);
        Assert.True(Get<Text>("ポインタ").color.r >= 1f);

        Pointer();
        Assert.False(Shown("CommandParent") || Shown("LeftArrow") || Shown("RightArrow"));
        Assert.True(GameManager.Instance.isPointer);
        Key(KeyCode.Space);
        Assert.True(Shown("CommandParent") && Shown("LeftArrow") && Shown("RightArrow"));
        Assert.False(GameManager.Instance.isPointer);

        Pointer();
        Key(KeyCode.Space, 0f, 0.05f);
        Pointer();
        Assert.Equal(COMMAND_STATE.SELECT, GameManager.Instance.commandState);
        Pointer();
        Key(KeyCode.Space);
        Assert.True(Shown("CommandParent"));
    }

    [Fact]
    public void RoomsChangeWithKeysAndArrows()
    {
        Load("MainStageScene");
        Key(KeyCode.Q);
        Assert.Equal(LOCATE.HALL, GameManager.Instance.locate);
        // The stage shifts by 1200 per room: +1200 in the hall and −1200 in the bathroom. The
        // arrow that would lead past either end is hidden.
        Assert.Equal(1200f, Any("Stage").transform.localPosition.x);
        Assert.False(Shown("LeftArrow"));
        Key(KeyCode.W);
        Assert.Equal(LOCATE.BEDROOM, GameManager.Instance.locate);
        Click("RightArrow");
        Assert.Equal(LOCATE.BATHROOM, GameManager.Instance.locate);
        Assert.Equal(-1200f, Any("Stage").transform.localPosition.x);
        Assert.False(Shown("RightArrow"));
        Click("LeftArrow");
        Assert.Equal(LOCATE.BEDROOM, GameManager.Instance.locate);
        Assert.True(Shown("LeftArrow") && Shown("RightArrow"));
    }

    [Fact]
    public void LookingShowsLinesOnlyInPointerMode()
    {
        Load("MainStageScene");
        // Outside pointer mode a click on the bed opens no text panel; the same click after
        // Pointer() plays its two lines.
        Click("ClickBed");
        Assert.False(Shown("TextPanel"));
        Pointer();
        Look("ClickBed", "ふかふかのベッドだ。", "……正直部屋に欲しいくらいだ。");
        Assert.False(Shown("CommandParent"));
        Assert.False(GameManager.Instance.isEvent);
        Assert.Equal("", Text("Text"));
    }

    [Fact]
    public void CloseUpsOpenAndReturn()
    {
        Load("MainStageScene");
        foreach (var (click, view) in new[] { ("ClickCorner", "BedRoom_Corner"), ("ClickPcDesk", "BedRoom_PcDesk"), ("ClickTvDesk", "BedRoom_TvDesk") })
        {
            Pointer();
            Click(click);
            Assert.True(Shown(view));
            Assert.False(Shown("BedRoom"));
            Key(KeyCode.Space);
            Assert.True(Shown("戻る"));
            Key(KeyCode.RightArrow);
            Key(KeyCode.Return);
            Assert.True(Shown("BedRoom"));
            Assert.False(Shown(view) || Shown("戻る"));
        }
    }

    [Fact]
    public void ToolsOpenTheDrawersOneAfterAnother()
    {
        Load("MainStageScene");
        Pointer();
        // The same drawer answers with a different line on each of the first four looks, and only
        // the fourth opens it and offers the hammer.
        Look("ClickRoomChestDrawerDown", "「開かない。　……何かに引っかかってるのかな？」");
        Look("ClickRoomChestDrawerDown", "「うーん……開きそうで開かない」");
        Look("ClickRoomChestDrawerDown", "「もうちょっとで……開きそうなんだけど」");
        Look("ClickRoomChestDrawerDown", "「開いた！」");
        Assert.Equal("ハンマーを手に入れた！", Text("GainItemText"));
        Key(KeyCode.Return);
        Assert.False(Shown("GainItemPanel"));
        Assert.Equal("hammer", Item(0));

        SelectItem(0);
        Assert.True(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_HAMMER));
        Click("ClickCorner");
        // Each tool used here leaves its yield in the tool's own box: hammer to driver and driver
        // to cable in box 0, and key to battery in box 1.
        Look("ClickPot", "ハンマーを使って小さな穴をあけた！");
        Key(KeyCode.Return);
        Assert.Equal("driver", Item(0));

        Back();
        Pointer();
        Click("ClickTvDesk");
        SelectItem(0);
        Look("ClickTvDrawerDown", "「よし！　開いた！」");
        Key(KeyCode.Return);
        Assert.Equal("cable", Item(0));

        Back();
        Pointer();
        Click("ClickCorner");
        Look("ClickMatCorner", "「どこの鍵だろう？」");
        Key(KeyCode.Return);
        Assert.Equal("key", Item(1));

        Back();
        Pointer();
        Click("ClickPcDesk");
        Click("ClickPcDrawerUp");
        // Only the clicked PC drawer shows its open view. The lower drawer needs the key, which is
        // selected from box 1 in between.
        Assert.True(Shown("BedRoom_PcDeskOpenDrawerUp") && !Shown("BedRoom_PcDeskOpenDrawerDown"));
        Key(KeyCode.Return);
        SelectItem(1);
        Click("ClickPcDrawerDown");
        Assert.True(Shown("BedRoom_PcDeskOpenDrawerDown") && !Shown("BedRoom_PcDeskOpenDrawerUp"));
        Assert.Equal("「開いた！」", Text("Text"));
        Keys(KeyCode.Return, 2);
        Assert.False(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_KEY));
        Assert.Equal("battery", Item(1));
        Assert.Equal("cable", Item(0));

        Look("ClickPcDrawerDown", "「もう何もない」");
        Back();
        Pointer();
        Click("ClickTvDesk");
        Look("ClickTvDrawerDown", "「もう何も入ってない」");
        Back();
        Pointer();
        Look("ClickRoomChestDrawerDown", "「もう何も入っていない」");
    }

    [Fact]
    public void BathRoomSwitchMatAndTheDrawerOrder()
    {
        Load("MainStageScene");
        Key(KeyCode.W);
        Pointer();
        Look("ClickBathRoom", "「特に気になるところはない」");
        Look("ClickBathNumber", "床に大きく数字が書いてある");

        // The switch toggles the lit and dark views, and the dark one changes the lines for the
        // room and the floor number. A moved mat keeps its moved state through both views.
        Click("ClickBathRoomSwitch");
        Assert.True(Shown("BathRoomInDark"));
        Assert.False(Shown("BathRoom") || Shown("BathRoom_FloorMat"));
        Look("ClickBathRoom", "暗くてよく見えない");
        Look("ClickBathNumber", "床に書かれた数字が黄色く光っている");
        Click("ClickBathRoomSwitch");
        Assert.True(Shown("BathRoom") && Shown("BathRoom_FloorMat"));
        Assert.False(Shown("BathRoomInDark"));

        Click("ClickBathMat");
        Assert.True(Shown("BathRoom_FloorMat_Moved"));
        Assert.False(Shown("BathRoom_FloorMat"));
        Click("ClickBathRoomSwitch");
        Assert.True(Shown("BathRoom_MoveMatInDark"));
        Assert.False(Shown("BathRoom") || Shown("BathRoom_FloorMat_Moved"));
        Click("ClickBathRoomSwitch");
        Assert.True(Shown("BathRoom") && Shown("BathRoom_FloorMat_Moved"));
        Assert.False(Shown("BathRoom_MoveMatInDark"));

        // One Front click raises CHECK_COUNT_BATHROOM_DRAWER_RED to 1 (see the save scenario), and
        // the Back after it leaves it at 0. The order that gives the cutter is then three Front,
        // one Middle and three Back, the last one through Look.
        Click("ClickBathDrawerFront");
        Click("ClickBathDrawerBack");
        Assert.Equal(0, GameFlagManager.Instance.GetVarible((int)VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED));
        foreach (var drawer in new[] { "Front", "Front", "Front", "Middle", "Back", "Back" }) Click("ClickBathDrawer" + drawer);
        Assert.False(Flag(FLAG_ID.BATHROOM_GET_CUTTER));
        Look("ClickBathDrawerBack", "「！？　何かあるぞ」");
        Key(KeyCode.Return);
        Assert.Equal("cutter", Item(0));
        Assert.True(Flag(FLAG_ID.BATHROOM_GET_CUTTER));
    }

    [Fact]
    public void DoorCodeTakesFourDigitsAndClears()
    {
        Load("MainStageScene");
        Key(KeyCode.Q);
        Pointer();
        Click("ClickDoorLock");
        Assert.True(Shown("Hall_Input"));
        Assert.False(Shown("Hall_Closed"));
        // Five digits are typed but only four are kept, so the display reads 1234. After Clear the
        // next digit goes back to Digit0.
        foreach (var n in "12345") Click("Num" + n, 0f);
        Assert.Equal("1234", string.Concat(Enumerable.Range(0, 4).Select(i => Text("Digit" + i))));
        Click("Clear");
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal("", Text("Digit" + i)));
        Click("Num7", 0f);
        Assert.Equal("7", Text("Digit0"));
    }

    [Fact]
    public void PasswordLettersStepWhileAnArrowIsHeld()
    {
        Load("MainStageScene");
        Pointer();
        Click("ClickPcDesk");
        // Holding RightArrow half a second (30 frames) is checked against a range from 4 to 6, not
        // an exact index. The select text marks the current letter in brackets.
        Key(KeyCode.RightArrow, 0.5f);
        var manager = Get<InputPasswordManager>("PasswordInput");
        Assert.InRange(manager.idx, 4, 6);
        Assert.Contains("[" + manager.c[manager.idx] + "]", Text("CodeSelectText"));
        var letter = manager.c[manager.idx];
        // Five Returns add the letter only four times, so the code is capped at four letters;
        // Backspace then takes one off.
        Keys(KeyCode.Return, 5);
        Assert.Equal(string.Concat(Enumerable.Repeat(letter, 4)), Text("InputCodeText"));
        Key(KeyCode.Backspace);
        Assert.Equal(string.Concat(Enumerable.Repeat(letter, 3)), Text("InputCodeText"));
    }

    [Fact]
    public void ChestFadesTheCharacterAroundItsLinesAndGivesItsItem()
    {
        Load("MainStageScene");
        Pointer();
        Look("ClickRoomChest", "タンスだ。");
        Assert.True(Shown("CharacterImage"));
        Host.Run(0.5f);
        Assert.Equal("引き出しの中に何か入ってないかな？", Text("Text"));
        Assert.Equal(1f, Get<Image>("CharacterImage").color.a);
        // Right after this Return the character's alpha is strictly between 0 and 1, so it is
        // fading. A second later its panel is hidden and the hammer is offered.
        Key(KeyCode.Return, 0f, 0.3f);
        Assert.InRange(Get<Image>("CharacterImage").color.a, 0.01f, 0.99f);
        Host.Run(1f);
        Assert.False(Shown("CharacterPanel"));
        Assert.Equal("ハンマーを手に入れた！", Text("GainItemText"));
        Key(KeyCode.Return);
        Assert.Equal("hammer", Item(0));
    }

    [Fact]
    public void SaveAndContinueRestoreRoomFlagsVariablesAndItems()
    {
        Load("TitleScene");
        // Before anything is saved in this scenario, Continue is expected to keep the title scene
        // even after three seconds.
        Click("Continue", 3f);
        Assert.Equal("TitleScene", Host.SceneName);

        Load("MainStageScene");
        Pointer();
        Look("ClickRoomChest", "タンスだ。");
        Host.Run(0.5f);
        Key(KeyCode.Return, 0f, 2f);
        Key(KeyCode.Return);
        SelectItem(0);
        Key(KeyCode.Space);
        Key(KeyCode.W);
        Pointer();
        Click("ClickBathDrawerFront");
        // Outside a close-up 戻る is hidden, so RightArrow from ポインタ lands on セーブ and Return saves,
        // although the keys are the same as Back's.
        Key(KeyCode.Space);
        Key(KeyCode.RightArrow);
        Key(KeyCode.Return);

        // The save is one comma-separated line of 75 fields. Field 0 is 1 and field 1 is the room;
        // the flags start at field 10; fields 60–63 hold four variables; fields 70–74 hold the
        // five item boxes. The other fields are null.
        var fields = File.ReadAllText(SavePath).TrimEnd().Split(',');
        Assert.Equal(75, fields.Length);
        Assert.Equal(new[] { "1", "BATHROOM" }, fields[..2]);
        Assert.All(fields[2..10], f => Assert.Equal("null", f));
        Assert.Equal("True", fields[10 + (int)FLAG_ID.CURRENT_SELECTED_ITEM_HAMMER]);
        Assert.All(fields[10..(10 + (int)FLAG_ID.FLAG_MAX)], f => Assert.Contains(f, new[] { "True", "False" }));
        Assert.All(fields[(10 + (int)FLAG_ID.FLAG_MAX)..60], f => Assert.Equal("null", f));
        Assert.Equal(new[] { "0", "1", "0", "0" }, fields[60..64]);
        Assert.All(fields[64..70], f => Assert.Equal("null", f));
        Assert.Equal("ハンマー", fields[70]);

        // Reset destroys the whole world, so after Continue the room, stage offset, flag, drawer
        // count and hammer can only come from the file.
        Host.Reset();
        Load("TitleScene");
        Click("Continue", 3f);
        Host.Run(2f);
        Assert.Equal("MainStageScene", Host.SceneName);
        Assert.Equal(LOCATE.BATHROOM, GameManager.Instance.locate);
        Assert.Equal(-1200f, Any("Stage").transform.localPosition.x);
        Assert.True(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_HAMMER));
        Assert.Equal(1, GameFlagManager.Instance.GetVarible((int)VARIABLE_ID.CHECK_COUNT_BATHROOM_DRAWER_RED));
        Assert.Equal("hammer", Item(0));
        Assert.Null(Item(1));
    }

    /// <summary>
    /// Pads the names with the empty-box text to five entries: two items give three placeholders.
    /// More than five makes Enumerable.Repeat throw on the negative count.
    /// </summary>
    static string[] Boxes(params string[] items) => items.Concat(Enumerable.Repeat("アイテムがありません", 5 - items.Length)).ToArray();

    [Fact]
    public void TheCutterTearsTheWallpaperAndTheDoorLockOpensOnTheTornSide()
    {
        Load("MainStageScene");
        GameManager.Instance.LoadItems(Boxes("カッター"));
        Key(KeyCode.Q);
        Pointer();
        SelectItem(0);
        // The cutter on the intact wall gives the third number and swaps Hall_Closed for
        // Hall_Closed2, whose own lock object opens the same input view.
        Look("ClickUnbrokenWall", "カッターを使って壁紙を破いた。", "「番号だ」");
        Assert.True(Flag(FLAG_ID.GET_3RD_NUMBER));
        Assert.True(Shown("Hall_Closed2"));
        Assert.False(Shown("Hall_Closed"));
        Look("ClickBrokenWall", "「数字だ。間違いなく、脱出するのに必要な情報だろうね」", "「結構高そうだなあ……」");

        Click("ClickDoorLock2");
        Assert.True(Shown("Hall_Input"));
        Assert.False(Shown("Hall_Closed2") || Shown("Hall_Closed"));
    }

    [Fact]
    public void BatteryAndRemoteCombineIntoTheRemotesBoxInEitherOrder()
    {
        // Both selection orders run from a fresh world. Either way the battery's box empties, the
        // remote in box 1 stays selected, and the freed box 0 takes the next item given to
        // SetItem.
        foreach (var (selected, clicked) in new[] { (0, 1), (1, 0) })
        {
            Host.Reset();
            Load("MainStageScene");
            GameManager.Instance.LoadItems(Boxes("電池", "リモコン"));
            Pointer();
            var items = Get<ItemPanelManager>("ItemPanelManager");
            items.OnClickItem(selected);
            items.Combine(clicked);
            Assert.Equal(1, items.selectedItemNo);
            Assert.True(Any("ItemBox1Selected").activeSelf);
            Assert.False(Any("ItemBox0Selected").activeSelf);
            Assert.Equal("リモコン", items.GetSelectedItemName());
            Assert.Equal("アイテムがありません", items.GetItemNameFromItemBox(0));
            Assert.Null(Item(0));
            Assert.False(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_BATTERY));
            Assert.True(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_CONTROLLER));
            items.SetItem("ハンマー", Resources.Load<Sprite>("hammer"));
            Assert.Equal("hammer", Item(0));
        }
    }
}
