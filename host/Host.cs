// The start: does the Unity player's part. It builds the game scene in code, then runs a frame
// after each typed command.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public const float FRAME = 1 / 60f;
    public static readonly string[] Countries = { "Argentina", "Brazil", "England", "France", "Germany", "Spain" };
    const string SHARE_TEXT = "Beat my score!";
    public static LeaderboardServer server;

    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "Benchmark03")
            BuildBenchmark(args.Length > 1 ? int.Parse(args[1]) : 0);
        else
            BuildGame(!args.Contains("--offline"));
        World.Step(FRAME);
        string line;
        while (!World.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Execute(line.Trim());
        PlayerPrefs.Save();
    }

    // Runs one command and the frames it asks for; false when it cannot be done.
    public static bool Execute(string command)
    {
        string[] words = command.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "press":
                var button = World.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == arg && o.GetComponent<Button>() != null);
                if (button == null) return Refuse("No button \"" + arg + "\" on screen.");
                EventSystem.current.currentSelectedGameObject = button;
                button.GetComponent<Button>().onClick.Invoke();
                break;
            case "tap":
                if (arg != "left" && arg != "right") return Refuse("tap left or tap right.");
                Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(Screen.width * (arg == "left" ? 0.25f : 0.75f), Screen.height / 2) } };
                break;
            case "wait":
                if (!float.TryParse(arg, System.Globalization.CultureInfo.InvariantCulture, out float seconds) || seconds < 0) return Refuse("wait SECONDS.");
                for (int i = 1; i < Math.Round(seconds / FRAME) && !World.quit; i++) World.Step(FRAME);
                break;
            case "show":
                Show();
                break;
            default:
                return Refuse("Unknown command: " + command);
        }
        World.Step(FRAME);
        return true;
    }

    static bool Refuse(string why)
    {
        Console.WriteLine(why);
        return false;
    }

    // Every object on screen, children indented, with what its parts show.
    static void Show(Transform parent = null, string indent = "")
    {
        foreach (var o in World.objects.Where(o => o.activeInHierarchy && o.transform.parent == parent).ToList())
        {
            var shown = o.components.Select(c => c.ToString()).Where(s => !string.IsNullOrEmpty(s));
            Console.WriteLine(indent + o.name + (shown.Any() ? ": " + string.Join(" | ", shown) : ""));
            Show(o.transform, indent + "  ");
        }
        if (parent == null && GUI.labels.Count > 0) Console.WriteLine("Labels: " + string.Join(" | ", GUI.labels));
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static GameObject Button(string name, GameObject parent, Action onClick)
    {
        var go = Make(name, parent.transform);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    static TextMeshProUGUI Text(string name, GameObject parent) => Make(name, parent.transform).AddComponent<TextMeshProUGUI>();

    // A screen starts hidden, as the states show it.
    static T UiScreen<T>(string name, Transform canvas) where T : Component => Make(name, canvas, false).AddComponent<T>();

    static void Wire(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static GameObject Prefab(string name, Defender.ObjectType type)
    {
        var go = Make(name, null, false);
        go.tag = "Defender";
        var defender = go.AddComponent<Defender>();
        defender.type = type;
        go.AddComponent<Collider2D>().isTrigger = type == Defender.ObjectType.Goal;
        go.AddComponent<Renderer>();
        if (type == Defender.ObjectType.Goal) defender.psEffect = go.AddComponent<ParticleSystem>();
        return go;
    }

    public static void BuildGame(bool online = true)
    {
        World.Reset();
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        Directory.CreateDirectory(Application.persistentDataPath);
        server?.Stop();
        server = new LeaderboardServer();
        Constants.ADDSCORE_URL = server.url + "addscore.php?";
        Constants.GETSCORE_URL = server.url + "display.php?";

        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 8;
        var background = Make("Background");
        var quad = background.AddComponent<QuadMovement>();
        quad.velocidad = 0.1f;
        quad.renderer = background.AddComponent<Renderer>();
        Make("FPS").AddComponent<FPSDisplay>();

        var player = Make("Player", null, false);
        player.tag = "Player";
        player.AddComponent<PlayerController>().timeTransitionPosition = 0.25f;
        player.AddComponent<Collider2D>();
        player.AddComponent<Renderer>();

        var managers = Make("Managers");
        managers.AddComponent<Mangers>();
        foreach (var state in new[] { typeof(PremenuState), typeof(MenuState), typeof(PlayState), typeof(EndGame), typeof(LeaderboardState) })
            managers.AddComponent(state);
        var sound = Mangers.Sound;
        sound.source = managers.GetComponent<AudioSource>();
        foreach (var clip in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sound, new AudioClip { name = clip.Name });
        Mangers.Game.player = player;
        Mangers.Game.leftParticles = Make("Left goal particles").AddComponent<ParticleSystem>();
        Mangers.Game.rightParticles = Make("Right goal particles").AddComponent<ParticleSystem>();
        Mangers.Enemy.defenderPrefab = Prefab("Defender", Defender.ObjectType.Defender);
        Mangers.Enemy.goalPrefab = Prefab("Goal", Defender.ObjectType.Goal);

        var ui = Mangers.UI;
        var canvas = Make("Canvas");
        ui.UICanvas = canvas.AddComponent<Canvas>();
        ui.UICanvas.renderMode = RenderMode.ScreenSpaceCamera;

        var pre = ui.premenu = UiScreen<UI_PreMenu>("Premenu", canvas.transform);
        pre.tutorialGO = Make("Tutorial", pre.transform, false);
        pre.buttonTutorial = Button("Next", pre.tutorialGO, pre.TutorialButton);
        pre.connectionGO = Make("No connection", pre.transform, false);
        Button("OK", pre.connectionGO, pre.ConnectionButtonOk);
        pre.flagsGO = Make("Flags", pre.transform, false);
        pre.tituloFlagsGO = Make("Choose your country", pre.flagsGO.transform);
        foreach (var country in Countries) Button(country, pre.flagsGO, pre.FlagTouch);
        pre.areYouSureGO = Make("Are you sure?", pre.flagsGO.transform, false);
        Button("Yes", pre.areYouSureGO, () => pre.ButtonAreYouSure(true));
        Button("No", pre.areYouSureGO, () => pre.ButtonAreYouSure(false));
        pre.dailyRewardGO = Make("Daily reward", pre.transform, false);
        pre.consecutiveDaysTextMesh = Text("Consecutive days", pre.dailyRewardGO);
        Button("Claim", pre.dailyRewardGO, pre.ClaimButton);

        var menu = ui.menu = UiScreen<UI_Menu>("Menu", canvas.transform);
        menu.wavyFlag = Make("Flag", menu.transform).AddComponent<WavySprite>();
        Wire(menu, "countryText", Text("Country", menu.gameObject));
        Wire(menu, "totalScore", Text("Total score", menu.gameObject));
        Wire(menu, "bestScore", Text("Best score", menu.gameObject));
        var buttons = Make("Buttons", menu.transform);
        buttons.AddComponent<RectTransform>();
        Wire(menu, "buttons", buttons);
        Button("Play", buttons, menu.StartGame);
        Wire(menu, "leaderBtn", Button("Leaderboard", buttons, menu.OpenLeaderboard));
        Button("More", buttons, menu.OpenMoreOptions);
        Button("Config", buttons, menu.OpenConfigOptions);
        Button("Exit", buttons, menu.ExitGame);
        menu.moreOptions = Make("More options", menu.transform, false);
        Button("More games", menu.moreOptions, menu.OpenMoreGames);
        Button("Google Play", menu.moreOptions, () => Mangers.Social.ShowRankingGoogle());
        Button("Share", menu.moreOptions, () => menu.ShareScreenShotWithText(SHARE_TEXT));
        menu.configOptions = Make("Config options", menu.transform, false);
        menu.soundImageButton = Button("Sound", menu.configOptions, menu.ChangeSettingsSound).AddComponent<Image>();

        var inGame = ui.inGame = UiScreen<UI_InGame>("InGame", canvas.transform);
        inGame.gameObject.AddComponent<RectTransform>();
        inGame.coinsInGame = Text("Score", inGame.gameObject);
        inGame.goal = Make("GOAL!", inGame.transform, false);

        var end = ui.endGame = UiScreen<UI_EndGame>("End", canvas.transform);
        end.scoreGO = Make("Score panel", end.transform, false);
        end.score = Text("Score", end.scoreGO);
        end.bestGO = Make("Best panel", end.transform, false);
        end.bestScore = Text("Best", end.bestGO);
        end.recordGO = Make("New record", end.transform, false);
        end.recordPS = end.recordGO.AddComponent<ParticleSystem>();
        end.buttonsGO = Make("End buttons", end.transform, false);
        Button("Replay", end.buttonsGO, end.RePlay);
        Button("Menu", end.buttonsGO, end.GoMenu);
        Button("Share", end.buttonsGO, () => end.ShareScreenShotWithText(SHARE_TEXT));

        var board = ui.leaderboard = UiScreen<UI_Leaderboard>("Leaderboard screen", canvas.transform);
        board.scores = Text("Scores", board.gameObject);
        Button("Back", board.gameObject, board.GoMenu);
    }

    // The TextMesh Pro example scene; a spawn type other than 0 uses legacy text with a font.
    public static void BuildBenchmark(int spawnType)
    {
        World.Reset();
        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var benchmark = Make("Benchmark").AddComponent<Benchmark03>();
        benchmark.SpawnType = spawnType;
        benchmark.TheFont = new Font { name = "Arial" };
    }
}
