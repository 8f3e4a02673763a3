// The engine's part for a terminal: builds the game's scenes on the engine stand-in and plays them from typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Holds one build method per scene. Each build creates plain objects and sets their public fields
/// by hand, so every reference a script needs is in place before Host.Load wakes the scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Host numbers scenes in the order they are added. SplashScene is therefore index 0, the scene
    /// Main loads first, and Application.LoadLevel by name looks its index up in the same list.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("SplashScene", Splash);
        Host.AddScene("MainMenuScene", MainMenu);
        Host.AddScene("GameplayScene", Gameplay);
    }

    /// <summary>
    /// A null parent makes a root object, otherwise a child. With active set to false, the object
    /// and any script added to it get no Awake or OnEnable until SetActive(true) wakes its tree.
    /// </summary>
    internal static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    internal static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static Text Label(string name, GameObject panel, string text)
    {
        var label = Add<Text>(name, panel);
        label.text = text;
        return label;
    }

    static AudioSource Sound(string name, string clip)
    {
        var source = Add<AudioSource>(name);
        source.clip = new AudioClip { name = clip };
        return source;
    }

    /// <summary>
    /// Templates for the generator. They stay inactive, so frames, cameras and the Find methods
    /// pass over them. Width and height become the x and y scale, for example 60 by 1 for a band
    /// line and 3 by 3 for an asteroid.
    /// </summary>
    static GameObject Template(string name, float width, float height)
    {
        var template = Make(name, null, false);
        template.AddComponent<SpriteRenderer>();
        template.transform.localScale = new Vector3(width, height, 1);
        return template;
    }

    static void Splash()
    {
        Add<CompanyLogoTime>("CompanyLogo").waitTimeInSecs = 2;
        var download = Add<DownloadNewXML>("DownloadNewXML");
        // If SETTINGS_URL is unset, the downloader keeps the url it already holds.
        download.url = Environment.GetEnvironmentVariable("SETTINGS_URL") ?? download.url;
        Add<GPGSManager>("GPGSManager");
        Add<GoogleAdsManager>("GoogleAdsManager");
    }

    static void MainMenu()
    {
        var ui = Add<UIManager>("UIManager");
        ui.MainMenuPanel = Make("MainMenuPanel");
        ui.MenuLoadingPanel = Make("MenuLoadingPanel", null, false);
        Label("HighScoreLabel", ui.MainMenuPanel, "").gameObject.AddComponent<GetHighScoreMainMenu>();
        var sound = Add<SoundManager>("SoundManager");
        sound.PlayButtonSnd = Sound("PlayButtonSound", "button");
        sound.MusicOnSprite = new Sprite { name = "MusicOn" };
        sound.MusicOffSprite = new Sprite { name = "MusicOff" };
        sound.MusicButton = Add<Image>("MusicButton", ui.MainMenuPanel);
        Buttons(ui, sound);
    }

    /// <summary>
    /// Both MainMenu and Gameplay call this, so each scene gets its own ButtonEvents pointing at
    /// that scene's UIManager and SoundManager.
    /// </summary>
    static void Buttons(UIManager ui, SoundManager sound)
    {
        var buttons = Add<ButtonEvents>("ButtonEvents");
        buttons.UiMng = ui;
        buttons.SoundMng = sound;
        var share = Add<Share>("Share");
        share.title = "Share your climb";
        share.content = "I am climbing through the coloured bands, come and join me!";
    }

    static void Gameplay()
    {
        Add<ReadVarsFromXML>("ReadVarsFromXML");
        var player = Add<CharacterMover>("Player").gameObject;
        var ship = Add<AvatarColorChanger>("Ship", player);
        ship.blueShieldRend = Add<SpriteRenderer>("BlueShield", ship.gameObject);
        ship.yellowShieldRend = Add<SpriteRenderer>("YellowShield", ship.gameObject);
        // The camera is a child of the player, and Transform.position adds the parent's position.
        // It therefore stays 15 units above the player: a player at y 200 puts the camera at 215.
        var camera = Add<Camera>("Main Camera", player);
        camera.gameObject.tag = "MainCamera";
        camera.orthographicSize = 50;
        camera.transform.localPosition = new Vector3(0, 15, -10);

        var ui = Add<UIManager>("UIManager");
        ui.HudPanel = Make("HudPanel");
        ui.GameOverPanel = Make("GameOverPanel", null, false);
        ui.LoadingPanel = Make("LoadingPanel", null, false);
        var score = Add<ScoreManager>("ScoreManager");
        score.CurrentScoreText = Label("ScoreLabel", ui.HudPanel, "0");
        score.GameOverCurrentScore = Label("GameOverScoreLabel", ui.GameOverPanel, "");
        score.HighscoreText = Label("GameOverHighScoreLabel", ui.GameOverPanel, "");
        var sound = Add<SoundManager>("SoundManager");
        sound.GameOverSnd = Sound("GameOverSound", "gameover");
        sound.ShieldSnd = Sound("ShieldSound", "shield");
        sound.BlueShieldClip = new AudioClip { name = "blueshield" };
        sound.YellowShieldClip = new AudioClip { name = "yellowshield" };
        Buttons(ui, sound);

        var tutorial = Add<Tutorial>("Tutorial");
        tutorial.TutorialGo = Make("TutorialOverlay");
        tutorial.SuccessGo = Make("Success", tutorial.TutorialGo);
        tutorial.FingerAnim = Add<Animator>("Finger", tutorial.TutorialGo);
        tutorial.FingerGo = tutorial.FingerAnim.gameObject;

        var generator = Add<ObsGeneratorV3>("ObsGenerator");
        generator.blueLineBottom = Template("BlueLineBottom", 60, 1);
        generator.blueLineAbove = Template("BlueLineAbove", 60, 1);
        generator.yellowLineBottom = Template("YellowLineBottom", 60, 1);
        generator.yellowLineAbove = Template("YellowLineAbove", 60, 1);
        generator.blueAsteroids = new[] { Template("BlueAsteroid", 3, 3) };
        generator.yellowAsteroids = new[] { Template("YellowAsteroid", 3, 3) };

        // This is wired last, once the ship, UI, score, sound and generator it points to all
        // exist. The explosion starts inactive under the player.
        var state = Add<GameStateManager>("GameStateManager");
        state.Ship = ship.gameObject;
        state.Explosion = Make("Explosion", player, false);
        state.UiMng = ui;
        state.ScoreMng = score;
        state.SoundMng = sound;
        state.ObsGenerator = generator;
    }

    /// <summary>The first band that the ship has not passed yet.</summary>
    public static AsteroidControls NextBand(AvatarColorChanger ship) =>
        Object.FindObjectOfType<ObsGeneratorV3>().Obstacles?.Select(o => o.GetComponent<AsteroidControls>())
            .FirstOrDefault(b => !b.isTriggered && b.aboveLine.position.y + 35 > ship.transform.position.y);
}

static class Program
{
    /// <summary>
    /// PLAYERPREFS_FILE chooses the prefs file. Without it, the file goes under the user's local
    /// application data folder.
    /// </summary>
    static int Main()
    {
        Scenes.Register();
        Host.Start(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "colour-climb", "playerprefs.json"));
        Host.Load(0);
        Show();
        string line;
        // Input is read until it ends or until Application.Quit sets Host.quit. After that the
        // prefs are saved.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            // A line splits into at most two trimmed parts: click  OnPlay gives click and OnPlay,
            // and a blank line gives no parts and is skipped.
            string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (words.Length == 0) continue;
            // The seconds are parsed with the invariant culture, so 0.5 works in any locale.
            // Host.Run turns them into round(s × 60) frames: 2 gives 120 frames and 0.008 gives
            // none. A value that does not parse falls through to the help line.
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Host.Run(seconds);
            else if (words[0] == "tap") Frame(Host.Tap);
            else if (words[0] == "back") Frame(() => Host.Press(KeyCode.Escape));
            else if (words[0] == "click" && words.Length == 2) Click(words[1]);
            else Console.WriteLine("Commands: wait S, tap, back, click METHOD");
            Show();
        }
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>
    /// The input is queued first, and Host.Frame moves it into the current frame at its start.
    /// Every Update in exactly that frame sees the tap or key, and the next frame no longer does.
    /// For click, the method simply runs before the frame.
    /// </summary>
    static void Frame(Action input)
    {
        input();
        Host.Frame();
    }

    /// <summary>
    /// Searches every script on active objects, in creation order, for a public parameterless
    /// instance method with this exact name that the script's own class declares. Inherited methods
    /// never match, and the first hit is invoked.
    /// </summary>
    static void Click(string method)
    {
        var button = Object.FindObjectsOfType<MonoBehaviour>()
            .Select(s => (script: s, method: s.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null)))
            .FirstOrDefault(b => b.method != null);
        if (button.method == null) Console.WriteLine("No active button calls " + method);
        else Frame(() => button.method.Invoke(button.script, null));
    }

    /// <summary>
    /// Prints the scene and time, the active UIManager panels and every active label. Score, ship
    /// and next band are printed only where an ObsGeneratorV3 exists.
    /// </summary>
    static void Show()
    {
        // Time.time counts fixed 1/60 s frames, so 150 frames print 2.50 s.
        Console.WriteLine("== " + Application.loadedLevelName + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s");
        var ui = Object.FindObjectOfType<UIManager>();
        if (ui != null)
            Console.WriteLine("  panels: " + string.Join(", ", new[] { ui.MainMenuPanel, ui.MenuLoadingPanel, ui.HudPanel, ui.GameOverPanel, ui.LoadingPanel }
                .Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
        foreach (Text label in Object.FindObjectsOfType<Text>()) Console.WriteLine("  " + label.gameObject.name + ": " + label.text);
        var generator = Object.FindObjectOfType<ObsGeneratorV3>();
        if (generator == null) return;
        var ship = Object.FindObjectOfType<AvatarColorChanger>();
        Console.WriteLine("  score: " + ScoreManager.Instance.CurrentScore);
        if (ship == null)
        {
            Console.WriteLine("  ship: exploded");
            return;
        }
        float height = ship.transform.position.y;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  ship: height {0:0.0}, {1}", height, ship.currentPandaColor));
        // NextBand takes the first untriggered obstacle whose upper line plus 35 is still above
        // the ship. With the ship at 100, a line at 70 counts (105) and a line at 60 does not
        // (95). If there is no obstacle list, it gives null.
        var next = Scenes.NextBand(ship);
        if (next != null)
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  next band: {0}, lines at {1:0.0} and {2:0.0}", next.color, next.bottomLine.position.y, next.aboveLine.position.y));
    }
}
