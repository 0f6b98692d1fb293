/*
 * Checks the lower-level rules directly instead of by play: one hand-built event script is fed to
 * both scenes' event runners, the main item panel is filled and emptied through its methods, and
 * the int-to-enum helpers are probed at and past their bounds. Each test loads a scene first, so
 * the singleton managers it calls exist.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary> The rules that the jobs rest on: the event script runners, the item boxes and the id bounds. </summary>
public class RuleTests : Play
{
    /// <summary>
    /// Builds an 18-entry script that assigns, adds and subtracts one variable, then mixes
    /// conditional skips, labels, jumps and an exit. The runner test's assertions fix which
    /// flag-setting entries may be reached.
    /// </summary>
    static Event_tag[] Script()
    {
        var e = new Event_tag[18];
        e[0].SetEvent_SetVariable(5, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, SET_VARIABLE_TYPE.ASSIGN);
        e[1].SetEvent_SetVariable(2, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, SET_VARIABLE_TYPE.ADD);
        e[2].SetEvent_SetVariable(3, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, SET_VARIABLE_TYPE.SUB);
        e[3].SetEvent_SetVariable(0, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, SET_VARIABLE_TYPE.ASSIGN);
        e[3].msg = "Back";
        e[4].SetEvent_IfSkipVariable(4, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, COMPARE_TYPE.IF_EQUAL);
        e[5].SetEvent_GoTo("Forward");
        e[6].SetEvent_SetBool(true, FLAG_ID.GET_4TH_NUMBER);
        e[7].SetEvent_SetLabel("Back");
        e[8].SetEvent_SetBool(true, FLAG_ID.ACT_2ND_MISSION);
        e[9].SetEvent_Exit();
        e[10].SetEvent_SetLabel("Forward");
        e[11].SetEvent_IfSkipVariable(9, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, COMPARE_TYPE.IF_EQUAL);
        e[12].SetEvent_SetBool(true, FLAG_ID.ACT_3RD_MISSION);
        e[13].SetEvent_IfSkipVariable(4, VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN, COMPARE_TYPE.IF_EQUAL);
        e[13].msg = "four";
        e[14].SetEvent_SetBool(true, FLAG_ID.ACT_4TH_MISSION);
        e[15].SetEvent_IfSkipBool(FLAG_ID.GET_1ST_NUMBER, COMPARE_TYPE.IF_NOT_EQUAL);
        // Jumps to a label that no entry defines.
        e[16].SetEvent_GoTo("Missing");
        e[17].SetEvent_GoTo("Back");
        return e;
    }

    [Theory]
    [InlineData("MainStageScene")]
    [InlineData("TrialScene")]
    public void EventRunnerSumsSkipsAndJumpsToLabels(string scene)
    {
        Load(scene, 5f);
        // Picks the trial or the main manager's methods, so the same script checks both runners.
        Action<Event_tag[]> set = scene == "TrialScene" ? Trial_GameManager.Instance.SetEventData : GameManager.Instance.SetEventData;
        Action start = scene == "TrialScene" ? Trial_GameManager.Instance.StartEvent : GameManager.Instance.StartEvent;
        set(Script());
        start();
        Host.Run(5f);
        // The expected 4 is 5 assigned, plus 2, minus 3.
        Assert.Equal(4, GameFlagManager.Instance.GetVarible((int)VARIABLE_ID.CHECK_COUNT_BEDROOM_DRAWERDOWN));
        // Only the flag right after the "Back" label and before the exit may be set. The flags at
        // entries 6, 12 and 14 must stay false.
        Assert.True(Flag(FLAG_ID.ACT_2ND_MISSION));
        Assert.False(Flag(FLAG_ID.GET_4TH_NUMBER) || Flag(FLAG_ID.ACT_3RD_MISSION) || Flag(FLAG_ID.ACT_4TH_MISSION));
    }

    [Fact]
    public void ItemBoxesFillUpLoseItemsAndKeepOneSelectedFlag()
    {
        Load("MainStageScene");
        // All five boxes are filled, so the hammer added next finds no free box and the held list
        // stays the same.
        GameManager.Instance.LoadItems(new[] { "電池", "電源ケーブル", "リモコン", "カッター", "ドライバー" });
        var items = Get<ItemPanelManager>("ItemPanelManager");
        var hammer = Resources.Load<Sprite>("hammer");
        items.SetItem("ハンマー", hammer);
        Assert.Equal(new[] { "電池", "電源ケーブル", "リモコン", "カッター", "ドライバー" }, items.GetAllHavingItems());

        // The first click on box 0 leaves the battery unselected. After Return, a second click
        // selects it.
        items.OnClickItem(0);
        Assert.False(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_BATTERY));
        Key(KeyCode.Return);
        items.OnClickItem(0);
        Assert.True(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_BATTERY));
        // Choosing box 3 moves the selection: the battery flag clears, the cutter flag sets and
        // only box 3 shows its highlight.
        items.OnClickItem(3);
        Assert.False(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_BATTERY));
        Assert.True(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_CUTTER));
        Assert.Equal(new[] { false, false, false, true, false }, Enumerable.Range(0, 5).Select(i => Any("ItemBox" + i + "Selected").activeSelf));

        items.LoseItem(ITEM_ID.KEY);
        // Losing the selected cutter resets selectedItemNo to -1 and clears its flag, highlight
        // and sprite.
        items.LoseItem(ITEM_ID.CUTTER);
        Assert.Equal(-1, items.selectedItemNo);
        Assert.False(Flag(FLAG_ID.CURRENT_SELECTED_ITEM_CUTTER) || Any("ItemBox3Selected").activeSelf);
        Assert.Null(Item(3));
        // With boxes 0 to 2 and 4 still full, the hammer goes into the freed box 3.
        items.SetItem("ハンマー", hammer);
        Assert.Equal("ハンマー", items.GetItemNameFromItemBox(3));
    }

    [Fact]
    public void SoundAndImageIdsOutsideTheirEnumsFallBack()
    {
        Load("MainStageScene");
        var sound = SoundManager.Instance;
        // Both -1 and SE_MAX fall back to PressEnter, while SE_MAX - 1, the last real entry, maps
        // to PushButtonNumber.
        Assert.Equal(SESoundData.SE.PressEnter, sound.IntToSESoundData(-1));
        Assert.Equal(SESoundData.SE.PressEnter, sound.IntToSESoundData((int)SESoundData.SE.SE_MAX));
        Assert.Equal(SESoundData.SE.PushButtonNumber, sound.IntToSESoundData((int)SESoundData.SE.SE_MAX - 1));
        var character = Get<CharacterPanelManager>("CharacterPanelManager");
        // Image types follow the same rule: out-of-range values give NORMAL and an in-range value
        // maps to itself.
        Assert.Equal(IMAGE_TYPE.NORMAL, character.IntToIMAGE_TYPE(-1));
        Assert.Equal(IMAGE_TYPE.NORMAL, character.IntToIMAGE_TYPE((int)IMAGE_TYPE.IMAGE_MAX));
        Assert.Equal(IMAGE_TYPE.THINK, character.IntToIMAGE_TYPE((int)IMAGE_TYPE.THINK));
    }
}
