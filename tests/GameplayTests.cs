using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameplayTests
{
    /// <summary>
    /// Builds a fresh list on every read, so a list kept from earlier can be compared with a new
    /// one to see which band was removed.
    /// </summary>
    static List<AsteroidControls> Bands => GameStateManager.Instance.ObsGenerator.Obstacles.Select(o => o.GetComponent<AsteroidControls>()).ToList();

    /// <summary>
    /// Equal minimum and maximum remove the randomness, so band positions are exact: with gap 50
    /// and height 10 each band sits 60 above the last.
    /// </summary>
    static void FixedBands(float gap, float height)
    {
        PlayerPrefs.SetFloat("minGapHeight", gap);
        PlayerPrefs.SetFloat("maxGapHeight", gap);
        PlayerPrefs.SetFloat("minObstacleHeight", height);
        PlayerPrefs.SetFloat("maxObstacleHeight", height);
    }

    [Fact]
    public void StoredSettingsAreApplied()
    {
        Play.Gameplay(() =>
        {
            PlayerPrefs.SetFloat("initialVelocity", 4);
            PlayerPrefs.SetString("initialPandaColor", "Blue");
            PlayerPrefs.SetString("initialObstacleColor", "Green");
            PlayerPrefs.SetFloat("minGapHeight", 55);
            PlayerPrefs.SetString("isTiered", "True");
        });
        Assert.Equal(4, CharacterMover.initialVelocity);
        // Play.Gameplay stores 20 as maxVelocity before this fact's own settings run, and nothing
        // here overwrites it.
        Assert.Equal(20, CharacterMover.maxVelocity);
        Assert.Equal("Blue", Play.Ship.currentPandaColor);
        Assert.Equal("Green", ObsGeneratorV3.firstObsColor);
        Assert.Equal(55, ObsGeneratorV3.minGapHeight);
        Assert.Equal("True", ObsGeneratorV3.isTiered);
    }

    [Fact]
    public void DefaultsApplyWhenNoSettingIsStored()
    {
        Play.Start("GameplayScene");
        // Values are boxed as objects, so the literals must be floats: a boxed int 10 would not
        // equal a boxed 10f.
        Assert.Equal(new object[] { 10f, 25f, 0.08f, 2f, 15f, 40f, 75f },
            new object[] { CharacterMover.initialVelocity, CharacterMover.maxVelocity, CharacterMover.acceleration,
                ObsGeneratorV3.minBarHeight, ObsGeneratorV3.maxBarHeight, ObsGeneratorV3.minGapHeight, ObsGeneratorV3.maxGapHeight });
        Assert.Equal(new[] { "Green", "Blue", "False" }, new[] { AvatarColorChanger.initialPandaColor, ObsGeneratorV3.firstObsColor, ObsGeneratorV3.isTiered });
    }

    [Fact]
    public void ShipClimbsFasterUpToItsTopSpeed()
    {
        Play.Gameplay(() =>
        {
            PlayerPrefs.SetFloat("initialVelocity", 6);
            PlayerPrefs.SetFloat("acceleration", 0.5f);
            PlayerPrefs.SetFloat("maxVelocity", 9);
        });
        // The one frame Play.Start runs moves the ship by velocity × 5/60, here 6 × 5/60 = 0.5.
        Assert.Equal(0.5f, Play.Ship.transform.position.y, 3);
        Host.Run(59 / 60f);
        Assert.Equal(9, CharacterMover.velocity);
        // Velocity is used, then raised by 0.5 each frame until capped at 9. Over the 60 frames so
        // far it moves at 6, 6.5, 7, 7.5, 8 and 8.5, then 54 frames at 9. That gives (43.5 + 486)
        // × 5/60 = 44.125.
        Assert.Equal((6 + 6.5f + 7 + 7.5f + 8 + 8.5f + 54 * 9) * 5 / 60, Play.Ship.transform.position.y, 3);
    }

    [Fact]
    public void BandsStayFourAheadAsTheLowestIsRemoved()
    {
        Play.Gameplay(() => FixedBands(50, 10));
        List<AsteroidControls> bands = Bands;
        // The bottom line of the lowest band is at the gap height, 50. Each later band is 60
        // higher, gap plus height.
        Assert.Equal(new[] { 50f, 110f, 170f, 230f }, bands.Select(b => b.bottomLine.position.y));
        // Each above line sits the band height, 10, over its bottom line.
        Assert.Equal(new[] { 60f, 120f, 180f, 240f }, bands.Select(b => b.aboveLine.position.y));
        // Until taps so the ship matches each coming band and runs frames until the lowest band
        // changes; it returns false after 30 seconds.
        Assert.True(Play.Until(() => Bands[0] != bands[0]));
        // Unity's overloaded == makes a destroyed object equal null, which Assert.Null would not
        // detect.
        Assert.True(bands[0] == null);
        // The replacement band lands at 290, 60 above the previous top at 230, so four bands stay
        // ahead.
        Assert.Equal(new[] { 110f, 170f, 230f, 290f }, Bands.Select(b => b.bottomLine.position.y));
    }

    [Fact]
    public void TieredColoursAlternateAndUntieredOnesUntilTheTutorialIsPlayed()
    {
        foreach (string tiered in new[] { "True", "False" })
        {
            Play.Gameplay(() => PlayerPrefs.SetString("isTiered", tiered));
            // The first four bands were made before this flag was set, so they keep the strict
            // Green, Blue order in both modes.
            Tutorial.Instance.IsTutorialPlayed = true;
            // Thirty more bands are generated under the tutorial-played rule, giving enough
            // neighbouring pairs to test.
            for (int i = 0; i < 30; i++) GameStateManager.Instance.ObsGenerator.GenerateInitialObstacles();
            string[] colours = Bands.Select(b => b.color).ToArray();
            Assert.Equal(new[] { "Green", "Blue", "Green", "Blue" }, colours.Take(4));
            // With "True" every neighbouring pair must differ. With "False" at least one pair
            // among the bands must repeat a colour.
            Assert.Equal(tiered == "True", colours.Zip(colours.Skip(1)).All(pair => pair.First != pair.Second));
        }
    }

    [Fact]
    public void AsteroidCountsGoByBandHeight()
    {
        Play.Gameplay();
        ObsGeneratorV3 generator = GameStateManager.Instance.ObsGenerator;
        // Each tuple pairs a band height with the inclusive range of asteroids one generator call
        // may place, e.g. height 17 gives 8 to 14. Twenty rounds per height test the random
        // counts.
        foreach (var (height, least, most) in new[] { (10f, 6, 9), (17f, 8, 14), (25f, 10, 16) })
            for (int i = 0; i < 20; i++)
            {
                // A separate parent per call lets the count below see only that call's asteroids,
                // even though earlier groups stay in the scene.
                var yellow = new GameObject("Group").transform;
                var blue = new GameObject("Group").transform;
                generator.randomYellowAsteroidGenerator(Vector3.zero, new Vector3(0, height, 0), Vector3.zero, 0, yellow);
                generator.randomBlueAsteroidGenerator(Vector3.zero, new Vector3(0, height, 0), Vector3.zero, 0, blue);
                foreach (Transform group in new[] { yellow, blue })
                    Assert.InRange(Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.transform.parent == group), least, most);
            }
    }

    [Fact]
    public void TapSwitchesTheShipsColourShieldAndSound()
    {
        Play.Gameplay(() => PlayerPrefs.SetString("initialPandaColor", "Blue"));
        AvatarColorChanger ship = Play.Ship;
        Assert.Equal("Blue", ship.currentPandaColor);
        Assert.True(ship.blueShieldRend.enabled && !ship.yellowShieldRend.enabled);
        Host.Tap();
        // The tap is applied during the next frame, so that frame's output holds the shield sound.
        string output = Play.Output(Host.Frame);
        Assert.Equal("Green", ship.currentPandaColor);
        Assert.True(ship.yellowShieldRend.enabled && !ship.blueShieldRend.enabled);
        // Green pairs with the yellow shield and its yellowshield clip.
        Assert.Contains("Sound: ShieldSound plays yellowshield", output);
        Host.Tap();
        Assert.Contains("Sound: ShieldSound plays blueshield", Play.Output(Host.Frame));
        Assert.Equal("Blue", ship.currentPandaColor);
    }

    [Fact]
    public void PassingABandOfTheShipsColourScoresOnceOnTheHud()
    {
        Play.Gameplay(() => FixedBands(60, 10));
        // Score runs frames, tapping to match each band, until CurrentScore reaches the number;
        // the HUD text must follow it.
        Play.Score(1);
        Assert.Equal("1", ScoreManager.Instance.CurrentScoreText.text);
        Assert.True(Play.Until(() => Play.Ship.transform.position.y > 150));
        Assert.Equal(1, ScoreManager.Instance.CurrentScore);
        Play.Score(2);
        Assert.Equal("2", ScoreManager.Instance.CurrentScoreText.text);
    }

    [Fact]
    public void BandOfTheOtherColourEndsTheRun()
    {
        Play.Gameplay();
        Play.Score(1);
        GameObject ship = Play.Ship.gameObject;
        // Crash taps so the ship's colour differs from the next band and runs frames until the
        // state is GameOver.
        string output = Play.Output(Play.Crash);
        Assert.Empty(GameStateManager.Instance.ObsGenerator.Obstacles);
        // Asteroid groups are named "Group", so none left means every group was destroyed with its
        // band.
        Assert.Null(GameObject.Find("Group"));
        Assert.False(ship.activeSelf);
        Assert.True(GameStateManager.Instance.Explosion.activeSelf);
        Assert.True(UIManager.Instance.GameOverPanel.activeSelf && !UIManager.Instance.HudPanel.activeSelf);
        Assert.Equal("1", ScoreManager.Instance.GameOverCurrentScore.text);
        Assert.Equal("1", ScoreManager.Instance.HighscoreText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Highscore"));
        Assert.Contains("Sound: GameOverSound plays gameover", output);
        // The game-over analytics line carries the score of 1 after "G".
        Assert.Contains("Analytics: G | 1 | ", output);
        float height = ship.transform.position.y;
        Host.Run(0.5f);
        // After game over the ship stays at its height for a further 0.5 seconds of frames.
        Assert.Equal(height, ship.transform.position.y);
    }

    [Fact]
    public void GameOverNamesTheShipsColour()
    {
        // A Blue ship reports type "B" and a Green one "Y", matching Green's yellow shield. Ship
        // and bands start the same colour, and the crash comes before any pass, so the score is 0.
        foreach (var (shipColour, type) in new[] { ("Blue", "B"), ("Green", "Y") })
        {
            Play.Gameplay(() =>
            {
                PlayerPrefs.SetString("initialPandaColor", shipColour);
                PlayerPrefs.SetString("initialObstacleColor", shipColour);
            });
            Assert.Contains("Analytics: G | 0 | " + type, Play.Output(Play.Crash));
        }
    }

    [Fact]
    public void HighScoreIsKeptWhenNotBeatenAndShownEitherWay()
    {
        // A stored high score of 3 is not beaten by this run's 1, so both the pref and the label
        // keep 3.
        Play.Gameplay(() => PlayerPrefs.SetInt("Highscore", 3));
        Play.Score(1);
        Play.Crash();
        Assert.Equal(3, PlayerPrefs.GetInt("Highscore"));
        Assert.Equal("3", ScoreManager.Instance.HighscoreText.text);
        Assert.Equal("1", ScoreManager.Instance.GameOverCurrentScore.text);
    }

    [Fact]
    public void RestartStartsAFreshRun()
    {
        Play.Gameplay();
        Play.Score(1);
        Play.Crash();
        ButtonEvents.Instance.ButtonRestart();
        Assert.True(UIManager.Instance.LoadingPanel.activeSelf);
        // Two frames bring in the new run: the tests expect the scene reloaded and one gameplay
        // frame run after it.
        Host.Frame();
        Host.Frame();
        Assert.Equal(GameStates.Start, GameStateManager.Instance.GameState);
        Assert.Equal(0, ScoreManager.Instance.CurrentScore);
        Assert.Equal(4, Bands.Count);
        Assert.True(Play.Ship.gameObject.activeSelf);
        // One gameplay frame has applied one acceleration step to the starting velocity.
        Assert.Equal(CharacterMover.initialVelocity + CharacterMover.acceleration, CharacterMover.velocity);
        Assert.True(UIManager.Instance.HudPanel.activeSelf && Tutorial.Instance.TutorialGo.activeSelf);
    }

    [Fact]
    public void TutorialShowsTheFingerAfterAPassAndClosesOnTheThirdSuccess()
    {
        Play.Gameplay();
        Tutorial tutorial = Tutorial.Instance;
        Assert.True(tutorial.TutorialGo.activeSelf && !tutorial.FingerGo.activeSelf);
        Play.Score(1);
        Assert.True(tutorial.FingerGo.activeSelf);
        Assert.Equal("animFinger", tutorial.FingerAnim.state);
        // The count rises when a band is passed while the finger shows, and the success panel then
        // replaces the finger.
        Assert.True(Play.Until(() => tutorial.OpenedFingerCount == 1));
        Assert.True(tutorial.SuccessGo.activeSelf && !tutorial.FingerGo.activeSelf);
        Assert.True(Play.Until(() => tutorial.OpenedFingerCount == 3));
        Assert.False(tutorial.TutorialGo.activeSelf);
        Assert.True(tutorial.IsTutorialPlayed);
    }

    [Fact]
    public void TutorialCountsSuccessOnlyWhileTheFingerShows()
    {
        Play.Gameplay();
        Tutorial tutorial = Tutorial.Instance;
        // No finger is showing, so this success is not counted.
        tutorial.OpenSuccess();
        Assert.Equal(0, tutorial.OpenedFingerCount);
        tutorial.OpenFinger();
        tutorial.OpenSuccess();
        // The first success closes the finger, so this second one is not counted either, leaving
        // 1.
        tutorial.OpenSuccess();
        Assert.Equal(1, tutorial.OpenedFingerCount);
    }

    [Fact]
    public void WithTheSoundOffNothingPlays()
    {
        // A stored Music value of 0 starts the run with sound off.
        Play.Gameplay(() => PlayerPrefs.SetInt("Music", 0));
        Host.Tap();
        Assert.DoesNotContain("Sound:", Play.Output(() =>
        {
            Host.Frame();
            Play.Crash();
        }));
        // The default of 1 would show if the pref were gone, so 0 proves it is still stored.
        Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
    }
}
