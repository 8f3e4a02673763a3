/*
 * Builds small one-off scenes for older scripts and checks their behaviour. Play.Scene registers a
 * build action, which adds objects and wires fields with Scenes.Add and Make, then starts the
 * scene. Covered are the panel events, time-based scores, the old game-over check, three spawners
 * and the line remover. A scene's build action runs again whenever that scene reloads, so
 * variables captured in it point at the newest objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Scenes;

public class OldScriptTests
{
    /// <summary>
    /// Instantiated copies carry the source name plus "(Clone)"; every GameObject has a Transform,
    /// so searching Transforms finds them all.
    /// </summary>
    static GameObject[] Clones(string name) =>
        Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(o => o.name == name + "(Clone)").ToArray();

    [Fact]
    public void OldPanelsSwitchInTheGameAndTheMenu()
    {
        UIManager ui = null;
        Events events = null;
        Play.Scene("OldGameplayScene", () =>
        {
            ui = Add<UIManager>("UIManager");
            ui.HudPanel = Make("HudPanel", null, false);
            ui.GameOverPanel = Make("GameOverPanel", null, false);
            ui.LoadingPanel = Make("LoadingPanel", null, false);
            events = Add<Events>("Events");
            events.windowSelector = ui;
            events.menuClickAudio = Add<AudioSource>("ClickSound");
        });
        // Once the scene starts, the scripts must have shown the HUD panel.
        Assert.True(ui.HudPanel.activeSelf);
        events.gameOver();
        Assert.True(ui.GameOverPanel.activeSelf && !ui.HudPanel.activeSelf);
        Assert.Contains("Sound: ClickSound plays", Play.Output(events.pressedRestartButton));
        Assert.True(ui.LoadingPanel.activeSelf && !ui.GameOverPanel.activeSelf);
        // Keeps the old Events so the reload can be checked below.
        Events before = events;
        Host.Frame();
        Host.Frame();
        // After the reload the old Events compares equal to null through Unity's ==. The build
        // action ran again, so events and ui now point at the new scene's objects.
        Assert.True(before == null && events != null && ui.HudPanel.activeSelf);

        EventsForMainMenu menu = null;
        Play.Scene("OldMainMenuScene", () =>
        {
            ui = Add<UIManager>("UIManager");
            ui.MainMenuPanel = Make("MainMenuPanel", null, false);
            ui.MenuLoadingPanel = Make("MenuLoadingPanel", null, false);
            menu = Add<EventsForMainMenu>("EventsForMainMenu");
            menu.windowSelector = ui;
            menu.menuButtonAudio = Add<AudioSource>("ButtonSound");
        });
        Assert.True(ui.MainMenuPanel.activeSelf);
        Assert.Contains("Sound: ButtonSound plays", Play.Output(menu.pressedPlayButton));
        Assert.True(ui.MenuLoadingPanel.activeSelf && !ui.MainMenuPanel.activeSelf);
        Host.Frame();
        // The play button loads the newer GameplayScene, not an old one.
        Assert.Equal("GameplayScene", Application.loadedLevelName);
    }

    [Fact]
    public void TimeScoreCountsWholeSecondsSinceTheSceneLoaded()
    {
        Text label = null, mirror = null;
        Difficulty difficulty = null;
        Play.Scene("TimeScoreScene", () =>
        {
            Add<ScoreTime>("ScoreTime");
            label = Add<Text>("TimeLabel");
            label.gameObject.AddComponent<GetScore>();
            difficulty = Add<Difficulty>("Difficulty");
            var gameOver = Add<GetScoreGameOver>("GameOverScore");
            mirror = gameOver.thisText = gameOver.gameObject.AddComponent<Text>();
            gameOver.scoreText = label;
        });
        Host.Run(3.5f);
        // 3.5 seconds counts as 3 whole seconds on the label and in Difficulty.
        Assert.Equal("Time: 3 secs", label.text);
        Assert.Equal(3, difficulty.currentTime);
        // The game-over text copies the label's text after a "ScoreA: " prefix.
        Assert.StartsWith("ScoreA: Time: 3", mirror.text);
    }

    [Fact]
    public void OldGameOverStopsTheShipAndStoresTheHighScore()
    {
        GameOverCheck check = null;
        Play.Scene("OldGameOverScene", () =>
        {
            check = Add<GameOverCheck>("GameOverCheck");
            check.shipRend = Add<SpriteRenderer>("Ship");
            check.blueShieldRend = Add<SpriteRenderer>("BlueShield");
            check.yellowShieldRend = Add<SpriteRenderer>("YellowShield");
            check.gameplayScore = Add<Text>("ScoreLabel");
            check.gameplayScore.text = "5";
            check.gameOverScore = Add<Text>("GameOverScoreLabel");
            check.highScoreText = Add<Text>("HighScoreLabel");
        });
        // The stored high score of 3 sits below the gameplay label's 5, so it should be replaced.
        PlayerPrefs.SetInt("Highscore", 3);
        CharacterMover.velocity = 12;
        Host.Frame();
        // Without the restart tap flag a frame leaves the velocity alone.
        Assert.Equal(12, CharacterMover.velocity);
        // The flag is static, so it is set on the class rather than on the instance.
        GameOverCheck.restartTapFlag = true;
        Host.Frame();
        // With the flag set, one frame stops the ship and stores and shows 5 as the high score.
        Assert.Equal(0, CharacterMover.velocity);
        Assert.Equal("5", check.gameOverScore.text);
        Assert.Equal("5", check.highScoreText.text);
        Assert.Equal(5, PlayerPrefs.GetInt("Highscore"));
        Assert.False(check.shipRend.enabled || check.blueShieldRend.enabled || check.yellowShieldRend.enabled);
    }

    [Fact]
    public void OldSpawnersPlaceTheirObstaclesOnTime()
    {
        Play.Scene("RandomSpawnerScene", () =>
        {
            Make("BlueObstacleForRandom");
            Make("GreenObstacleForRandom");
            var spawner = Add<RandomObstacleGenerator>("Spawner");
            spawner.transform.position = new Vector3(0, 10, 0);
            spawner.spawnFreqInSecs = 1;
        });
        Host.Run(1.9f);
        // No clone yet at 1.9 seconds with a 1-second period.
        Assert.Empty(Clones("BlueObstacleForRandom").Concat(Clones("GreenObstacleForRandom")));
        Host.Run(3.2f);
        GameObject[] spawned = Clones("BlueObstacleForRandom").Concat(Clones("GreenObstacleForRandom")).ToArray();
        // Four clones by 5.1 seconds, each at the spawner's height of 10.
        Assert.Equal(4, spawned.Length);
        Assert.All(spawned, o => Assert.Equal(10, o.transform.position.y));

        // The sequence's first colour is static and must be set before the scene builds.
        RandomObstacleGeneratorSequential.firstObsColor = "Green";
        Play.Scene("SequentialSpawnerScene", () =>
        {
            var spawner = Add<RandomObstacleGeneratorSequential>("Spawner");
            spawner.greenObstacleForRandom = Make("Green");
            spawner.blueObstacleForRandom = Make("Blue");
            (spawner.spawnFreqInSecs, spawner.startDelayInSecs, spawner.scaleSizeXLimitCheck) = (1, 0.5f, 10);
            (spawner.minScaleXGreenObs, spawner.maxScaleXGreenObs, spawner.minScaleXBlueObs, spawner.maxScaleXBlueObs) = (2, 4, 5, 6);
        });
        Host.Run(3.6f);
        string[] order = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name).Where(n => n.EndsWith("(Clone)")).ToArray();
        // With a 0.5-second delay and a 1-second period, spawns at 0.5, 1.5, 2.5 and 3.5 seconds
        // give four clones by 3.6 seconds, alternating from Green. The check takes
        // FindObjectsOfType to list objects in creation order.
        Assert.Equal(new[] { "Green(Clone)", "Blue(Clone)", "Green(Clone)", "Blue(Clone)" }, order);
        // Each colour keeps its own width range: Green 2 to 4, Blue 5 to 6.
        Assert.All(Clones("Green"), o => Assert.InRange(o.transform.localScale.x, 2, 4));
        Assert.All(Clones("Blue"), o => Assert.InRange(o.transform.localScale.x, 5, 6));

        (ObsGeneratorV4.minBarHeight, ObsGeneratorV4.maxBarHeight, ObsGeneratorV4.minGapHeight, ObsGeneratorV4.maxGapHeight) = (2, 2, 10, 10);
        Play.Scene("BarSpawnerScene", () =>
        {
            var camera = Add<Camera>("Main Camera");
            camera.gameObject.tag = "MainCamera";
            var spawner = Add<ObsGeneratorV4>("Spawner");
            (spawner.spawnFreqInSecs, spawner.startDelayInSecs, spawner.barWidth) = (1, 0.5f, 2);
            spawner.asteroidGenerator = Make("AsteroidGenerator");
            spawner.blueObstacleForRandom = Add<SpriteRenderer>("BlueBar").gameObject;
            spawner.blueLineBottom = Add<SpriteRenderer>("BlueLineBottom").gameObject;
            spawner.blueLineAbove = Add<SpriteRenderer>("BlueLineAbove").gameObject;
            spawner.blueAsteroids = new[] { Add<SpriteRenderer>("BlueAsteroid").gameObject };
        });
        Host.Run(2.6f);
        // Spawns at 0.5, 1.5 and 2.5 seconds give three bars by 2.6 seconds, each at a height of
        // 10.
        Assert.Equal(3, Clones("BlueBar").Length);
        Assert.All(Clones("BlueBar"), o => Assert.Equal(10, o.transform.position.y));
        // Each bar brings a bottom and an above line, and 75 asteroids over three bars is 25 per
        // bar.
        Assert.Equal(new[] { 3, 3, 75 }, new[] { "BlueLineBottom", "BlueLineAbove", "BlueAsteroid" }.Select(n => Clones(n).Length));
    }

    [Fact]
    public void LineDestroyerRemovesALineNoCameraSees()
    {
        Play.Scene("LineScene", () =>
        {
            var camera = Add<Camera>("Main Camera");
            camera.gameObject.tag = "MainCamera";
            Add<SpriteRenderer>("Line").gameObject.AddComponent<LineDestroyer>();
        });
        GameObject line = GameObject.Find("Line");
        // Height 20 is far past the default orthographic half height of 5, so no camera near the
        // origin sees the line.
        line.transform.position = new Vector3(0, 20, 0);
        Host.Frame();
        // One frame is enough for the unseen line to be destroyed; == null relies on Unity's
        // overload.
        Assert.True(line == null);
    }
}
