using System.Globalization;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashLoadsTheMenuAfterItsWait()
    {
        Play.Splash();
        Host.Run(1.9f);
        // At 1.9 seconds the splash is still waiting; by 2.1 seconds the menu has loaded.
        Assert.Equal("SplashScene", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("MainMenuScene", Application.loadedLevelName);
    }

    [Fact]
    public void RemoteSettingsAreStoredAndTheirVersionSent()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German formatting uses a comma as its decimal mark, so reading 0.05 correctly shows the
        // settings parse without regard to the current culture. The finally block restores the
        // culture for later tests.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        string output;
        // Repo is two folders up from the Play.cs source, so this is the repository's stubs/config
        // file.
        try { output = Play.Splash(Path.Combine(Play.Repo(), "stubs", "config", "pandaxml2.xml")); }
        finally { CultureInfo.CurrentCulture = culture; }
        // The "V" analytics line reports the settings version that was read.
        Assert.Contains("Analytics: V | 2", output);
        Assert.Equal(6, PlayerPrefs.GetFloat("initialVelocity"));
        Assert.Equal(0.05f, PlayerPrefs.GetFloat("acceleration"));
        Assert.Equal("True", PlayerPrefs.GetString("isTiered"));
        Assert.Equal("Blue", PlayerPrefs.GetString("initialPandaColor"));
        Assert.Equal(70, PlayerPrefs.GetFloat("maxGapHeight"));
    }

    [Fact]
    public void UnreachableSettingsSendEAndChangeNothing()
    {
        // Nothing is expected to answer on port 9 of the local machine, so the download fails. The
        // 3 stored beforehand must survive.
        string output = Play.Splash("http://127.0.0.1:9/pandaxml2.xml", () => PlayerPrefs.SetFloat("initialVelocity", 3));
        Assert.Contains("Analytics: E | ", output);
        Assert.Equal(3, PlayerPrefs.GetFloat("initialVelocity"));
    }

    [Fact]
    public void SettingsMissingAKeySendEAndSetNoKeyAfterIt()
    {
        string file = Play.TempFile();
        // The file lacks some expected key. maxVelocity is stored as 16, while acceleration keeps
        // the earlier 0.2 despite the file's 0.5. So keys read before the missing one are stored
        // and later ones are not, and no "V" line is sent.
        File.WriteAllText(file, "<Settings version=\"3\"><initialVelocity>7</initialVelocity><maxVelocity>16</maxVelocity><acceleration>0.5</acceleration></Settings>");
        string output = Play.Splash(file, () => PlayerPrefs.SetFloat("acceleration", 0.2f));
        Assert.Contains("Analytics: E | ", output);
        Assert.DoesNotContain("Analytics: V", output);
        Assert.Equal(16, PlayerPrefs.GetFloat("maxVelocity"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("acceleration"));
    }

    [Fact]
    public void MenuShowsTheHighScoreStoredBeforeARestart()
    {
        string file = Play.TempFile();
        // Both starts use the same prefs file, so the high score saved by the run is there for the
        // menu after the new start.
        Play.Gameplay(prefsFile: file);
        Play.Score(1);
        Play.Crash();
        // Escape and a frame end this run before the program starts again.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Play.Start("MainMenuScene", file);
        Assert.Equal("High Score: 1", GetHighScoreMainMenu.highScoreText.text);
    }

    [Fact]
    public void PlayOpensTheLoadingPanelAndLoadsTheGame()
    {
        Play.Start("MainMenuScene");
        string output = Play.Output(ButtonEvents.Instance.ButtonPlay);
        Assert.Contains("Sound: PlayButtonSound plays button", output);
        Assert.True(UIManager.Instance.MenuLoadingPanel.activeSelf);
        Assert.False(UIManager.Instance.MainMenuPanel.activeSelf);
        // The button only opens the loading panel; the game scene loads on the next frame.
        Host.Frame();
        Assert.Equal("GameplayScene", Application.loadedLevelName);
    }

    [Fact]
    public void SoundToggleHoldsOnTheNextSceneAndTheNextStart()
    {
        string file = Play.TempFile();
        Play.Start("MainMenuScene", file);
        // Turning sound off sets the listener volume to 0 and swaps the button sprite to MusicOff.
        SoundManager.Instance.ToggleMusicVolume();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("MusicOff", SoundManager.Instance.MusicButton.sprite.name);
        ButtonEvents.Instance.ButtonPlay();
        Host.Frame();
        Assert.False(SoundManager.Instance.IsMusicOn);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        // A fresh start on the same file must still show the sound as off.
        Play.Start("MainMenuScene", file);
        Assert.Equal("MusicOff", SoundManager.Instance.MusicButton.sprite.name);
        SoundManager.Instance.ToggleMusicVolume();
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("MusicOn", SoundManager.Instance.MusicButton.sprite.name);
    }

    [Fact]
    public void LeaderboardSignsInAndGetsTheScore()
    {
        string output = Play.Output(() =>
        {
            Play.Splash();
            // 2.1 seconds takes the splash past its wait into the menu.
            Host.Run(2.1f);
            Play.SafeTopSpeed();
            ButtonEvents.Instance.ButtonPlay();
            Host.Frame();
            Play.Score(1);
            Play.Crash();
            ButtonEvents.Instance.ButtonLeaderboard();
        });
        // Opening the leaderboard signs in through Play Games and makes it the active social
        // platform.
        Assert.True(Social.localUser.authenticated);
        Assert.Same(PlayGamesPlatform.Instance, Social.Active);
        Assert.Contains("Play Games: score 1 reported to YOUR_LEADERBOARD_ID", output);
        Assert.Contains("Play Games: leaderboard YOUR_LEADERBOARD_ID, best ", output);
    }

    [Fact]
    public void SharesOpenTheTweetAndTheShareSheet()
    {
        Play.Gameplay();
        Play.Score(1);
        Play.Crash();
        ButtonEvents buttons = ButtonEvents.Instance;
        string output = Play.Output(() =>
        {
            buttons.ShareOnTwitter();
            buttons.ShareOnFacebook();
            buttons.ShareGameOverTwitter();
            buttons.ShareGameOverFacebook();
        });
        // Spaces in the tweet text are escaped as "+".
        Assert.Contains("Open URL: http://twitter.com/intent/tweet?text=I+play+", output);
        Assert.Contains("Open URL: http://twitter.com/intent/tweet?text=I+scored+1+points", output);
        Assert.Contains("putExtra(android.intent.extra.TEXT, I am climbing", output);
        Assert.Contains("putExtra(android.intent.extra.TEXT, I scored 1 points", output);
        Assert.Contains("createChooser(android.content.Intent, Share your climb)", output);
        Assert.Contains("startActivity(", output);
    }

    [Fact]
    public void BannerShowsFromTheStartAndAnInterstitialOnTheFifthGameOver()
    {
        Assert.Contains("Ad: BannerView", Play.Splash());
        Host.Run(2.1f);
        Play.SafeTopSpeed();
        ButtonEvents.Instance.ButtonPlay();
        Host.Frame();
        // The shared count is reset here so the interstitial shows on the fifth crash counted from
        // this point.
        GameStateManager.PlayedGameCount = 0;
        for (int game = 1; game <= 5; game++)
        {
            Host.Frame();
            string output = Play.Output(Play.Crash);
            Assert.Equal(game == 5, output.Contains("Ad: InterstitialAd"));
            ButtonEvents.Instance.ButtonRestart();
            Host.Frame();
        }
    }

    [Fact]
    public void BackKeyQuitsAndTheScreenStaysOn()
    {
        // Starting from 0 shows that the menu itself sets NeverSleep.
        Screen.sleepTimeout = 0;
        Play.Start("MainMenuScene");
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        // Escape in the menu sets the host's quit flag on the next frame.
        Assert.True(Host.quit);
    }
}
