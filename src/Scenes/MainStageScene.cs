using UnityEngine;
using UnityEngine.UI;
using static SceneBuilder;

/// <summary> MainStageScene：寝室・洗面所・玄関 </summary>
public static class MainStageScene
{
    public static void Build()
    {
        KeptManagers();
        var gameManager = Make("GameManager").AddComponent<GameManager>();
        var canvas = Make("Canvas");

        //  部屋（LOCATE 順）
        var stage = Make("Stage", canvas);
        var panelChanger = Add<PanelChanger>(stage, "panel", stage);

        var bedRoomPanel = Make("BedRoomPanel", stage);
        var bedRoom = Picture("BedRoom", bedRoomPanel).gameObject;
        Clicks(bedRoom, typeof(ClickRoom), typeof(ClickBed), typeof(ClickRoomChest), typeof(ClickRoomChestDrawerUp), typeof(ClickRoomChestDrawerDown),
            typeof(ClickMat), typeof(ClickDoor), typeof(ClickCorner), typeof(ClickPcDesk), typeof(ClickTvDesk));
        var corner = Picture("BedRoom_Corner", bedRoomPanel, false).gameObject;
        Clicks(corner, typeof(ClickPot), typeof(ClickPicture), typeof(ClickMatCorner));
        var pcDesk = Picture("BedRoom_PcDesk", bedRoomPanel, false).gameObject;
        Clicks(pcDesk, typeof(ClickPcChair), typeof(ClickPcDesktop), typeof(ClickPcDisplay), typeof(ClickPcDrawerUp), typeof(ClickPcDrawerDown),
            typeof(ClickPcKeyboard), typeof(ClickPcLight), typeof(ClickPcLightstand), typeof(ClickPcMouse), typeof(ClickPcSpeakerL), typeof(ClickPcSpeakerR));
        var password = Make("PasswordInput", pcDesk);
        Add<InputPasswordManager>(password, "codeSelectTest", Label("CodeSelectText", password), "inputCodeText", Label("InputCodeText", password));
        var tvDesk = Picture("BedRoom_TvDesk", bedRoomPanel, false).gameObject;
        Clicks(tvDesk, typeof(ClickTvDisplay), typeof(ClickTvDrawer), typeof(ClickTvDrawerUp), typeof(ClickTvDrawerDown), typeof(ClickTvSpeakerL), typeof(ClickTvSpeakerR));
        foreach (var name in new[] { "BedRoom_ReverseMat", "BedRoom_OpenDrawerDown", "BedRoom_OpenDraweUp", "BedRoom_PcDeskOpenDrawerUp",
                                     "BedRoom_PcDeskOpenDrawerDown", "BedRoom_TvDeskOpenDrawerUp", "BedRoom_TvDeskOpenDrawerDown" })
            Picture(name, bedRoomPanel, false);

        var bathRoomPanel = Make("BathRoomPanel", stage);
        bathRoomPanel.transform.localPosition = new Vector2(1200, 0);
        var bathRoom = Picture("BathRoom", bathRoomPanel).gameObject;
        Clicks(bathRoom, typeof(ClickBathDoor), typeof(ClickBathTab), typeof(ClickBathShower), typeof(ClickBathFaucet), typeof(ClickBathLightRed),
            typeof(ClickBathLightGreen), typeof(ClickBathLightBlue), typeof(ClickBathDrawerFront), typeof(ClickBathDrawerMiddle), typeof(ClickBathDrawerBack));
        Picture("BathRoom_FloorMat", bathRoomPanel);
        foreach (var name in new[] { "BathRoomInDark", "BathRoom_MoveMatInDark", "BathRoom_FloorMat_Moved", "BathRoom_OpenNear", "BathRoom_OpenMiddle", "BathRoom_OpenFar" })
            Picture(name, bathRoomPanel, false);
        Clicks(bathRoomPanel, typeof(ClickBathRoom), typeof(ClickBathRoomSwitch), typeof(ClickBathNumber), typeof(ClickBathMat));

        var hallPanel = Make("HallPanel", stage);
        hallPanel.transform.localPosition = new Vector2(-1200, 0);
        var hallClosed = Picture("Hall_Closed", hallPanel).gameObject;
        Clicks(hallClosed, typeof(ClickDoorknob), typeof(ClickDoorLock), typeof(ClickUnbrokenWall));
        var hallClosed2 = Picture("Hall_Closed2", hallPanel, false).gameObject;
        Picture("ClickDoorknob2", hallClosed2).gameObject.AddComponent<ClickDoorknob>();
        Picture("ClickDoorLock2", hallClosed2).gameObject.AddComponent<ClickDoorLock>();
        Clicks(hallClosed2, typeof(ClickBrokenWall));
        var hallInput = Picture("Hall_Input", hallPanel, false).gameObject;
        var hallInputManager = hallInput.AddComponent<HallInputManager>();
        var digits = new Text[4];
        for (int i = 0; i < digits.Length; i++) digits[i] = Label("Digit" + i, hallInput);
        for (int i = 0; i < 10; i++) Button("Num" + i, hallInput, i.ToString(), Call(hallInputManager, "InputNumber", i.ToString()));
        Button("Clear", hallInput, "クリア", Call(hallInputManager, "InputClear"));
        Set(hallInputManager, "inputNumbers", digits);

        //  矢印
        var arrowManager = Add<ArrowManager>(Make("ArrowManager"),
            "leftArrow", Button("LeftArrow", canvas, "←", Call(gameManager, "MoveLeft")).gameObject,
            "rightArrow", Button("RightArrow", canvas, "→", Call(gameManager, "MoveRight")).gameObject);

        //  UI
        var (_, cmdPanelManager, txtPanelManager) = CommandParent<CommandPanelManager, TextPanelManager>(canvas, new[] { "ポインタ", "戻る", "セーブ" }, true);
        var charPanelManager = CharacterPanel(canvas);
        var (_, _, itemPanelManager) = ItemPanel<ItemPanelManager>(canvas, gameManager, true);
        var gainItemManager = GainItemPopup<GainItemManager>(canvas, itemPanelManager);

        var returnRoomManager = Add<ReturnRoomManager>(Make("ReturnRoomManager"),
            "objects", new[] { tvDesk, pcDesk, corner, hallInput }, "baseObjects", new[] { bedRoom, hallClosed, hallClosed2 });
        var eventManager = Add<EventManager>(Make("EventManager"), "cmdPanelManager", cmdPanelManager, "txtPanelManager", txtPanelManager,
            "charPanelManager", charPanelManager, "gainItemManager", gainItemManager, "currentParentPanel", new[] { bedRoomPanel, bathRoomPanel, hallPanel });
        var fadeManager = Fade(false);

        Set(gameManager, "panelChanger", panelChanger, "arrowManager", arrowManager, "cmdPanelManager", cmdPanelManager,
            "txtPanelManager", txtPanelManager, "itemPanelManager", itemPanelManager, "eventManager", eventManager,
            "fadeManager", fadeManager, "returnRoomManager", returnRoomManager);

        //  開始処理は他のマネージャーの Start の後
        Add<GameStartManager>(Make("GameStartManager"), "Hall", new[] { hallClosed, hallClosed2 });
    }
}
