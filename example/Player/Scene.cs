// The host's part of the Unity player: the scene skeleton, prefabs and inspector lists that the game's scripts expect, built in code.
using System;
using System.Collections.Generic;
using System.Linq;
using strange.examples.signals;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    // Screens under CanvasUI, each on an object named as the code finds it; those not in Shown start hidden.
    private static readonly (string name, Type view)[] Screens =
    {
        ("MenuUI", typeof(MenuView)), ("TopUI", typeof(TopUIView)), ("OverUI", typeof(OverUIView)),
        ("ShopUI", typeof(ShopUIView)), ("TurnUI", typeof(TurnUIView)), ("RedGiftAdUI", typeof(BoxGiftAdUIView)),
        ("BoxTxUI", typeof(BoxTxUIView)), ("LevelUpUI", typeof(LevelUpUIView)),
        ("BoxFullLevelNowCoinUI", typeof(BoxFullLevelNowCoinUIView)), ("TipsUI", typeof(TipsUIView)),
        ("KeyBoxUI", typeof(KeyBoxUIView)), ("SystemUI", typeof(SystemUIView)),
    };

    private static readonly string[] Shown = { "MenuUI", "TopUI", "TipsUI", "SystemUI" };

    // The Texts with I18nedText components that the scene's objects carry, and the message codes set on them.
    private static readonly (string path, string code)[] Texts =
    {
        ("BoxFullLevelNowCoinUI/ScreenAdaption_FullLevelNowCoinUI_Center/NowCoinText", "TriangleUI_TriangleLevel"),
        ("RedGiftAdUI/ScreenAdaption_RedGiftUI_Center/Center/GetCon/NowCoinExplainText", "TriangleUI_TriangleLevel"),
        ("BoxTxUI/ScreenAdaption_Triangle_Center/TriangleNumCon/CurTriangleNumText", "TriangleUI_TriangleLevel"),
        ("BoxTxUI/ScreenAdaption_Triangle_Center/InfoCon/Name", "TriangleUI_TriangleLevel"),
        ("TurnUI/ScreenAdaption_TurnUI_Center/TurnLightBg/TurnTimesBar/TimesText", "common_param"),
        ("BoxTxUI/ScreenAdaption_Triangle_Center/GetSuccCon/CenterBg/SmallNumNumText", "common_param"),
    };

    // Objects under CanvasUI that the scene holds hidden until the code shows them: the play layout's buttons, the red-packet
    // icon and reward panel, the withdrawal rules' tick, form, success panel and history.
    private static readonly string[] Hidden =
    {
        "MenuUI/ScreenAdaption_Menu_DownRight/BombBtn", "MenuUI/ScreenAdaption_Menu_DownLeft/RandomBallBtn",
        "MenuUI/ScreenAdaption_Menu_LeftUpBox/BoxIconBtn",
        "MenuUI/ScreenAdaption_Menu_Center/CircleCon/CircleBtn", "BoxGiftUI", "BoxTxUI/ScreenAdaption_Triangle_Center/UserRuleCon/RightBg/Right",
        "BoxTxUI/ScreenAdaption_Triangle_Center/InfoCon", "BoxTxUI/ScreenAdaption_Triangle_Center/GetSuccCon",
        "BoxTxUI/HistoryBg", "BoxTxUI/ScreenAdaption_Triangle_Center_History/HistooryCon",
    };

    /// <summary>Builds the game scene and runs its first frame.</summary>
    public static void Build()
    {
        RegisterPrefabs();
        var root = Tagged("ContextView", null);
        root.AddComponent<SignalsRoot>();
        Instantiate("MyPrefabs/CanvasBgPrefabs", "CanvasBg", root);
        Instantiate("MyPrefabs/CanvasGamePrefabs", "CanvasGame", root);
        Tagged("UnderLeft", root);
        Tagged("UnderRight", root);
        Tagged("LockRing", Tagged("LockRingCon", root));
        var camera = Tagged("MainCamera", root);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();

        var canvas = Tagged("CanvasUI", root);
        foreach (var (name, view) in Screens) Child(canvas, name);
        foreach (var (path, code) in Texts)
        {
            var text = Label(Child(canvas, path));
            text.MessageCode = code;
            text.isParamText = true;
        }
        Child(canvas, "TurnUI/ScreenAdaption_TurnUI_Center/TurnLightBg/ReceiveBtn/TurnBtnBg").AddComponent<Button>();
        // The shop opens on its ball tab, whose button shows the selected-tab sprite that ShopUIView tells the open tab by.
        Child(canvas, "ShopUI/ScreenAdaption_ShopUI_Down/BallsSkinBtn/BtnBg").AddComponent<Image>().sprite =
            Util.GetSpritePrefabs("ShopUI_Bg2", "MyImg/UI/ShopUI/ShopUI_Bg2");
        for (int i = 0; i < 3; i++)
            Child(canvas, "KeyBoxUI/ScreenAdaption_OverUI_Center/BtnCon/ChoiceCon/KeyListCon/Key" + i);
        Child(canvas, "MenuUI/ScreenAdaption_Menu_Center/CircleCon/CircleBtn/ArmatureCircle").AddComponent<DragonBones.UnityArmatureComponent>();
        foreach (var path in Hidden) Child(canvas, path).SetActive(false);
        foreach (var (name, view) in Screens) canvas.transform.Find(name).gameObject.AddComponent(view);
        canvas.AddComponent<NewMenuView>();

        // Made inactive so that the inspector lists are filled before GameView wakes.
        var scripts = Tagged("ScriptsController", root);
        scripts.SetActive(false);
        FillInspectorLists(scripts.AddComponent<GameView>());
        scripts.AddComponent<VictoryFall>();
        scripts.SetActive(true);

        LogWindowAndFirstFrame();
        foreach (var (name, _) in Screens)
            if (Array.IndexOf(Shown, name) < 0) canvas.transform.Find(name).gameObject.SetActive(false);
    }

    /// <summary>Builds the developer test scene (TestRootView's TestContext, I18nFooView, GameDefManagerTest, FPSManager) and runs its first frame.</summary>
    public static void BuildTest()
    {
        var root = Tagged("ContextView", null);
        root.AddComponent<TestRootView>();
        var foo = Child(root, "I18nFoo");
        foreach (var name in new[] { "ExampleButton", "LoginButton", "BallButton" }) Child(foo, name).AddComponent<Button>();
        foo.AddComponent<I18nFooView>();
        root.AddComponent<GameDefManagerTest>();
        root.AddComponent<FPSManager>().isShowFPS = 1;
        LogWindowAndFirstFrame();
    }

    // Engine/Logger with the log window, whose GM field shows once its ShowLog toggle is ticked; then the first frame.
    private static void LogWindowAndFirstFrame()
    {
        Child(new GameObject("Engine"), "Logger").AddComponent<DebugLogView>();
        GUI.QueueClick("ShowLog");
        UnityRuntime.RunFrames(1);
    }

    // What the inspector fills on GameView: ball textures and colours, one per ball mesh image (metadata balls.meshImg is 1-based).
    private static void FillInspectorLists(GameView game)
    {
        game.ballSkins = new List<Texture2D>();
        game.ballColorMeshSkins = new List<Texture2D>();
        game.buffBallSkins = new List<Texture2D>();
        game.ballColors = new List<Color>();
        for (int i = 1; i <= 12; i++)
        {
            game.ballSkins.Add(new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = "ballSkin" + i });
            game.ballColorMeshSkins.Add(new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = "ballColorMesh" + i });
            game.buffBallSkins.Add(new Texture2D(1, 1, TextureFormat.ARGB32, false) { name = "buffBall" + i });
            game.ballColors.Add(Color.white);
        }
        game.scaleAdaptationList = new List<GameObject>();
        game.scaleAdaptation_Height_List = new List<GameObject>();
        game.scaleAdaptation_X_List = new List<GameObject>();
        game.scaleAdaptation_Y_List = new List<GameObject>();
    }

    // The prefabs that the code instantiates, with the game scripts it looks up on them.
    private static void RegisterPrefabs()
    {
        Resources.RegisterPrefab("MyPrefabs/Ball/Ball", () =>
        {
            var ball = new GameObject("Ball");
            var gem = Child(ball, "Ball_Gem_0");
            gem.tag = "Ball";
            // Radius 50 in the board's units: 0.25 to 0.5 in the world for ball sizes 0.5 to 1.
            gem.AddComponent<SphereCollider>().radius = 50;
            gem.AddComponent<Ball>();
            Child(gem, "LightCon");
            return ball;
        });
        Resources.RegisterPrefab("MyPrefabs/CanvasBgPrefabs", () => Tagged("CanvasBg", null));
        Resources.RegisterPrefab("MyPrefabs/CanvasGamePrefabs", () =>
        {
            var canvasGame = Tagged("CanvasGame", null);
            Tagged("GameSpart", canvasGame);
            // The goal ball shown above the board, where a merged goal ball flies to.
            Child(canvasGame, "TargetBallCon/TargetBall").transform.localPosition = new Vector3(0, 500, 0);
            // The floor under the board, its top at world y -3.
            var floor = Child(canvasGame, "Floor");
            floor.transform.localPosition = new Vector3(0, -350, 0);
            floor.AddComponent<BoxCollider>().size = new Vector3(600, 100, 100);
            // Three trigger boxes across the top of the board, below the waiting ball: when a ball stays in each, the board is full.
            var checkLayer = Tagged("CheckLayer", canvasGame);
            for (int i = 0; i < 3; i++)
            {
                var point = Child(checkLayer, "CheckPoint" + i);
                point.transform.localPosition = new Vector3(150 * (i - 1), 180, 0);
                var box = point.AddComponent<BoxCollider>();
                box.size = new Vector3(120, 40, 100);
                box.isTrigger = true;
                point.AddComponent<CheckPointScript>();
            }
            // The board's units are hundredths of the world's: a new ball waits at (0, 305) in GameSpart, world y 3.05.
            canvasGame.transform.localScale = Vector3.one * 0.01f;
            return canvasGame;
        });
        Resources.RegisterPrefab("Effect/BallEffect", () =>
        {
            var effect = new GameObject("BallEffect");
            effect.AddComponent<BallEffect>();
            return effect;
        });
        Resources.RegisterPrefab("MyPrefabs/TopUI/TipsText", () =>
        {
            var tips = new GameObject("TipsText");
            Label(tips);
            return tips;
        });
        Resources.RegisterPrefab("MyPrefabs/TriangleUI/TriangleItem", () =>
        {
            var item = new GameObject("TriangleItem");
            Label(Child(item, "TriangleLevelText")).MessageCode = "TriangleUI_TriangleLevel";
            return item;
        });
        Resources.RegisterPrefab("MyPrefabs/TriangleUI/TriangleHistoryItem", () =>
        {
            var item = new GameObject("TriangleHistoryItem");
            Label(Child(item, "BgUp/OrderNumText")).MessageCode = "common_param";
            Label(Child(item, "BgDown/DateText")).MessageCode = "common_param";
            Label(Child(item, "BgDown/NowCoinNumText")).MessageCode = "TriangleUI_TriangleLevel";
            return item;
        });
        // Sprites that the code takes from a prefab's SpriteRenderer: coin icons and the turntable's icons (metadata turnTable.showImg).
        foreach (var name in new[] { "CoinIcon1", "CoinIcon2", "CoinIcon3", "CoinIcon4", "TurnUI_ColorBall", "TurnUI_Bomb", "TurnUI_Coin", "TurnUI_RedGift" })
            Resources.RegisterPrefab("Sprite/" + name, () =>
            {
                var icon = new GameObject(name);
                icon.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprite/Sprite/" + name);
                return icon;
            });
    }

    private static GameObject Instantiate(string prefab, string name, GameObject parent)
    {
        var made = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefab));
        made.name = name;
        made.transform.SetParent(parent.transform);
        return made;
    }

    private static GameObject Tagged(string tag, GameObject parent)
    {
        var made = new GameObject(tag) { tag = tag };
        if (parent != null) made.transform.SetParent(parent.transform);
        return made;
    }

    // The object at a path below parent; Find makes the missing ones, as the scene would hold them.
    private static GameObject Child(GameObject parent, string path)
    {
        return parent.transform.Find(path).gameObject;
    }

    // A label: the Text that its I18nedText writes into.
    private static I18nedText Label(GameObject label)
    {
        label.AddComponent<Text>();
        return label.AddComponent<I18nedText>();
    }

    /// <summary>Clicks the Button at an object path, as a touch on it would; false when nothing shown there can be clicked.</summary>
    public static bool Click(string path)
    {
        var target = Resolve(path);
        var button = target == null || !target.activeInHierarchy ? null : target.GetComponent<Button>();
        if (button == null || !button.enabled) return false;
        button.onClick.Invoke();
        return true;
    }

    /// <summary>Sets the text of the InputField at an object path, as typing into it would; false when no field is shown there.</summary>
    public static bool Fill(string path, string text)
    {
        var target = Resolve(path);
        if (target == null || !target.activeInHierarchy) return false;
        target.GetComponent<InputField>().text = text;
        return true;
    }

    /// <summary>What the screen shows at an object path: whether it is shown, then for it and its shown descendants the
    /// Text's text, the sprite of an Image or SpriteRenderer, the mesh of a MeshFilter and a MeshRenderer's textures (a ball's
    /// skin tells its power).</summary>
    public static string Show(string path)
    {
        var target = Resolve(path);
        if (target == null) return path + ": not found";
        if (!target.activeInHierarchy) return path + ": hidden";
        var shown = new System.Text.StringBuilder(path + ": shown");
        GameObject at = null;
        foreach (var c in target.GetComponentsInChildren(typeof(Component), false))
        {
            var textures = c is MeshRenderer renderer ? renderer.materials.Where(m => m.mainTexture != null).Select(m => m.mainTexture.name) : null;
            string seen = c is Text text ? "\"" + text.text + "\"" : c is Image image && image.sprite != null ? "sprite " + image.sprite.name
                : c is SpriteRenderer sprite && sprite.sprite != null ? "sprite " + sprite.sprite.name
                : c is MeshFilter mesh && mesh.mesh != null ? "mesh " + mesh.mesh.name
                : textures != null && textures.Any() ? "textures " + string.Join(" ", textures) : null;
            if (seen == null) continue;
            if (c.gameObject != at)
            {
                at = c.gameObject;
                var name = "";
                for (var t = at.transform; t != target.transform; t = t.parent) name = "/" + t.name + name;
                shown.Append("\n  ." + name + ":");
            }
            shown.Append(" " + seen);
        }
        return shown.ToString();
    }

    // The object at a path, shown or hidden: GameObject.Find for the first name, then child by child, where "#n" stands for the
    // n-th child (the items that a list makes at runtime share one name).
    private static GameObject Resolve(string path)
    {
        var parts = path.Split('/');
        var at = GameObject.Find(parts[0]);
        for (int p = 1; p < parts.Length && at != null; p++)
        {
            GameObject next = null;
            for (int i = 0; i < at.transform.childCount && next == null; i++)
                if (parts[p] == "#" + i || parts[p] == at.transform.GetChild(i).name) next = at.transform.GetChild(i).gameObject;
            at = next;
        }
        return at;
    }

    /// <summary>A touch on the board: press at (0, 0), drag to (x, 0) and release, one frame each.</summary>
    public static void Drop(float x)
    {
        Input.mousePosition = Vector3.zero;
        Input.PressMouse(0);
        UnityRuntime.Tick();
        Input.mousePosition = new Vector3(x, 0, 0);
        UnityRuntime.Tick();
        Input.ReleaseMouse(0);
        UnityRuntime.Tick();
    }

    /// <summary>Types a line into DebugLogView's GM field and sends it.</summary>
    public static void Type(string line)
    {
        GUI.QueueText(line);
        UnityRuntime.RunFrames(1);
        GUI.QueueClick("Send");
        UnityRuntime.RunFrames(1);
    }
}
