/*
 * Drives the main menu: Start shows the menu panel, and the play button plays a sound, shows the
 * loading panel and loads the scene named GameplayScene.
 */
using UnityEngine;
using UnityEngine.UI;
using AtomAnalyticsSystem;
using Facebook.Unity;

public class EventsForMainMenu : MonoBehaviour {

    public UIManager windowSelector;

    bool audioFlag;
    public string shareOnFacebookURL;
    public AudioSource menuButtonAudio;

    //Facebook Messages
    public string facebookMessage;
    public string facebookMessageName;
    public string facebookMessageCaption;
    public string facebookMessageDescription;
    public string facebookMessageLink;
    public string facebookMessagePictureURL;

    public GameObject loggedInSprite;


	void Start () {
        windowSelector.OpenMainMenuPanel();

	}

    public void pressedPlayButton() {

		menuButtonAudio.Play ();

        startGame();
    }

	void startGame(){

        windowSelector.OpenMenuLoadingPanel();

        // The scene is loaded by name, so the name must match a scene included in the build.
        Application.LoadLevel("GameplayScene");

	}
	
}
