// Test helpers: the example's scenes driven on the engine stand-in, as a player would drive them.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static Play() => Scenes.Register();

    internal static string Repo([CallerFilePath] string file = "") => Path.GetDirectoryName(Path.GetDirectoryName(file));

    internal static string TempFile() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    /// <summary>A new start of the program, PlayerPrefs set, then the scene and its first frame.</summary>
    internal static void Start(string scene, string prefsFile = null, Action prefs = null)
    {
        Host.Start(prefsFile);
        prefs?.Invoke();
        Host.Load(scene);
        Host.Frame();
    }

    /// <summary>The splash scene's first frame, its settings read from the url (by default a missing file); what it printed.</summary>
    internal static string Splash(string settingsUrl = null, Action prefs = null)
    {
        Environment.SetEnvironmentVariable("SETTINGS_URL", settingsUrl ?? Path.Combine(Path.GetTempPath(), "missing-settings.xml"));
        return Output(() => Start("SplashScene", null, prefs));
    }

    /// <summary>A top speed whose frames never step over a band's scoring window.</summary>
    internal static void SafeTopSpeed() => PlayerPrefs.SetFloat("maxVelocity", 20);

    /// <summary>The gameplay scene at the safe top speed.</summary>
    internal static void Gameplay(Action prefs = null, string prefsFile = null) => Start("GameplayScene", prefsFile, () =>
    {
        SafeTopSpeed();
        prefs?.Invoke();
    });

    internal static void Scene(string name, Action build)
    {
        Host.AddScene(name, build);
        Start(name);
    }

    internal static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    internal static AvatarColorChanger Ship => Object.FindObjectOfType<AvatarColorChanger>();

    /// <summary>Runs frames until done, tapping so that the ship's colour matches the next band's, or, to crash, differs from it.</summary>
    internal static bool Until(Func<bool> done, bool match = true, float seconds = 30)
    {
        for (int frame = 0; frame < seconds * 60 && !done(); frame++)
        {
            AsteroidControls band = Ship == null ? null : Scenes.NextBand(Ship);
            if (band != null && (band.color == Ship.currentPandaColor) != match) Host.Tap();
            Host.Frame();
        }
        return done();
    }

    internal static void Score(int points) => Assert.True(Until(() => ScoreManager.Instance.CurrentScore == points));

    internal static void Crash() => Assert.True(Until(() => GameStateManager.Instance.GameState == GameStates.GameOver, false));
}
