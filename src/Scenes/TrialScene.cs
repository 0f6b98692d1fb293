using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.UI;
using UnityEngine.Video;
using static SceneBuilder;

/// <summary> TrialScene：体験版の一部屋と、エンディングのムービー </summary>
public static class TrialScene
{
    public static void Build()
    {
        KeptManagers();
        var gameManager = Make("Trial_GameManager").AddComponent<Trial_GameManager>();
        var canvas = Make("Canvas");

        //  MovePanel で動かすパネル：部屋とムービーのスクリーン
        var panel = Make("Panel", canvas);
        var room = Make("RoomPanel", panel);
        Picture("Room", room);
        foreach (var name in new[] { "Room_LightOff", "WallLeft_Uncover", "Box_Close_Moved", "Box_Open" }) Picture(name, room, false);
        Picture("WallLeft_Cover", room);
        Picture("Box_Close", room);
        Clicks(room, typeof(Trial_ClickRoom), typeof(Trial_ClickTable), typeof(Trial_ClickTableUnder), typeof(Trial_ClickLight), typeof(Trial_ClickSwitch),
            typeof(Trial_ClickLeftWall), typeof(Trial_ClickBox), typeof(Trial_ClickBoxKey), typeof(Trial_ClickDoor));

        var keypad = Picture("PushNumberPanel", room, false).gameObject;
        var boxKeyManager = keypad.AddComponent<Trial_BoxKeyManager>();
        var digits = new Text[3];
        for (int i = 0; i < digits.Length; i++)
        {
            digits[i] = Label("Digit" + i, keypad, "0");
            Button("Up" + i, keypad, "▲", Call(boxKeyManager, "OnKeyUpCount", i));
            Button("Down" + i, keypad, "▼", Call(boxKeyManager, "OnKeyDonwCount", i));
        }
        Button("Judge", keypad, "決定", Call(boxKeyManager, "OnJudge"));
        Button("Return", keypad, "戻る", Call(boxKeyManager, "OnReturn"));
        Set(boxKeyManager, "inputTexts", digits);

        var screen = Make("MovieScreen", panel).AddComponent<RawImage>();
        screen.transform.localPosition = new Vector2(0, 1200);
        screen.color = new Color(0f, 0f, 0f);
        var movieTextPanel = Make("MovieTextPanel", panel);
        movieTextPanel.transform.localPosition = new Vector2(0, 1200);
        var movieText = Label("MovieText", movieTextPanel);

        //  UI
        var (commandParent, cmdPanelManager, txtPanelManager) = CommandParent<Trial_CommandPanelManager, Trial_TextPanelManager>(canvas, new[] { "ポインタ", "見回す" }, false);
        var charPanelManager = CharacterPanel(canvas);
        var (itemOpenButton, itemPanel, itemPanelManager) = ItemPanel<Trial_ItemPanelManager>(canvas, gameManager, false);
        var gainItemManager = GainItemPopup<Trial_GainItemManager>(canvas, itemPanelManager);

        var eventManager = Add<Trial_EventManager>(Make("Trial_EventManager"), "cmdPanelManager", cmdPanelManager, "txtPanelManager", txtPanelManager,
            "charPanelManager", charPanelManager, "gainItemManager", gainItemManager, "currentParentPanel", new[] { room });
        var lookCommandManager = Add<Trial_LookCommandManager>(Make("Trial_LookCommandManager"));
        var uiManager = Add<Trial_UIManager>(Make("Trial_UIManager"), "itemPanelObject", itemPanel, "itemPanelOpenObject", itemOpenButton, "commandPanelObject", commandParent);

        //  エンディングのムービー
        var movieData = Add<MovieData>(Make("MovieData"),
            "movieReferences", new[] { new AssetReference("Movie/ending0.mp4"), new AssetReference("Movie/ending1.mp4") },
            "textReference", new AssetReference("Movie/ending.txt"), "configReference", new AssetReference("Movie/config.txt"));
        var movieManager = Add<MovieManager>(Make("MovieManager"), "movieDatas", new[] { movieData },
            "videoPlayer", Make("VideoPlayer").AddComponent<VideoPlayer>(), "renderTexture", new RenderTexture(1280, 720, 0) { name = "MovieTexture" },
            "rawImage", screen, "renderInitializeCamera", Make("RenderInitializeCamera").AddComponent<Camera>(),
            "textParentObject", movieTextPanel, "textObject", movieText, "eventSceneNum", 0);
        var fadeManager = Fade(false);

        var references = new object[] { "cmdPanelManager", cmdPanelManager, "txtPanelManager", txtPanelManager, "itemPanelManager", itemPanelManager,
            "eventManager", eventManager, "fadeManager", fadeManager, "movieManager", movieManager, "panel", panel, "uiManager", uiManager,
            "lookCommandManager", lookCommandManager };
        Set(gameManager, references);
        Add<Trial_RestartManager>(Make("Trial_RestartManager"), references);

        //  開始処理は他のマネージャーの Start の後
        Add<Trial_GameStartManager>(Make("Trial_GameStartManager"));
    }
}
