/*
 * Drives the gameplay scene's panels: Start shows the HUD, gameOver shows the game-over panel, and
 * the restart button plays a click sound, shows the loading panel and reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using AtomAnalyticsSystem;
using Facebook.Unity;

public class Events : MonoBehaviour {

    public UIManager windowSelector;
    
    //Facebook Url
    public string shareOnFacebookURL;

    //Menu Click Audio
    public AudioSource menuClickAudio;

    

    //Facebook and Twitter Messages
    public string twitterMessage;

    public string twitterMessageName;
    public string twitterMessageCaption;
    public string twitterMessageDescription;
    public string twitterMessageLink;
    public string twitterMessagePictureURL;

    /// <summary>
    /// Static, so it outlives scene reloads; the obstacle generator sets it back to 2 when it
    /// starts.
    /// </summary>
    public static int currentIndexOfGenerator = 2;

    void Start () {
        startGameplay();
	}

    public void startGameplay()
    {

        windowSelector.OpenHudPanel();

    }

	public void gameOver(){

        windowSelector.OpenGameOverPanel();

	}
	
	public void pressedRestartButton(){

		menuClickAudio.Play ();

		restart();
	}
	
	void restart(){

        windowSelector.OpenLoadingPanel();

        Application.LoadLevel(Application.loadedLevel);

	}
	
	void Update () {

	}
}
