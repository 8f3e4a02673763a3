/*
 * Handles the UI buttons: it plays the button sound, shows a loading panel and loads scenes, opens
 * the leaderboard, and shares plain or score-bearing messages. The Instance getter returns the
 * cached object, then any ButtonEvents in the scene, and otherwise creates a new GameObject for
 * one. UiMng and SoundMng come from serialized fields. ShareMng is looked up when the object
 * wakes. Score text is read from ScoreManager.Instance at the moment the player presses a share
 * button.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


internal sealed class ButtonEvents : MonoBehaviour
{
	private static ButtonEvents instance;

	[SerializeField]
	private UIManager uiMng;

	[SerializeField]
	private SoundManager soundMng;

	[SerializeField]
	private Share shareMng;

	// Instance for static use
	internal static ButtonEvents Instance
	{
		// Lookup order is cache, then scene search, then creation. A created object gets no
		// serialized references, so only ShareMng is filled, by Awake.
		get
		{
			if (instance != null)
			{
				return instance;
			}

			instance = FindObjectOfType(typeof (ButtonEvents)) as ButtonEvents;
			if (instance != null)
			{
				return instance;
			}

			GameObject go = new GameObject("ButtonEvents");
			instance = go.AddComponent<ButtonEvents>();
			
			return instance;
		}
	}

	internal UIManager UiMng
	{
		get { return uiMng; }
		set { uiMng = value; }
	}

	internal SoundManager SoundMng
	{
		get { return soundMng; }
		set { soundMng = value; }
	}

	internal Share ShareMng
	{
		get { return shareMng; }
		set { shareMng = value; }
	}

	private void Awake()
	{
		Initialize();
	}

	private void Initialize()
	{
		// This overwrites any ShareMng assigned in the scene with the first Share found, or with
		// null if there is none.
		ShareMng = FindObjectOfType<Share>();
	}

	public void ButtonPlay()
	{
		SoundMng.PlayButtonSound();
        
		// The menu loading panel is shown before LoadLevel so that it is visible while the next
		// scene loads.
		UiMng.OpenMenuLoadingPanel();

        Application.LoadLevel("GameplayScene");
	}

	public void ButtonRestart()
	{
		UiMng.OpenLoadingPanel();

		// Reloading the current scene by index rebuilds all of its objects. Statics are not reset.
		Application.LoadLevel(Application.loadedLevel);
	}

    public void ButtonLeaderboard()
    {
        GPGSManager.Instance.ShowLeaderboard();
    }

    public void ShareOnTwitter()
    {
        // The message and the language are URL-escaped separately, so spaces and symbols survive
        // inside the query string.
        Application.OpenURL("http://twitter.com/intent/tweet?text="
            + WWW.EscapeURL("I play Pulsar Paradox, come and join me!     https://play.google.com/store/apps/details?id=com.example.pulsar")
            + "&lang=" + WWW.EscapeURL("en"));
    }

    public void ShareOnFacebook()
    {
        Share.CallShare(ShareMng.title, "SUBJECT", ShareMng.content);
    }

    public void ShareGameOverTwitter()
    {
        Application.OpenURL("http://twitter.com/intent/tweet?text="
            + WWW.EscapeURL("I scored " + ScoreManager.Instance.CurrentScore + " points, catch me if you can!    https://play.google.com/store/apps/details?id=com.example.pulsar")
            + "&lang=" + WWW.EscapeURL("en"));
    }

    public void ShareGameOverFacebook()
    {
        Share.CallShare(ShareMng.title, "SUBJECT", "I scored " + ScoreManager.Instance.CurrentScore + " points, catch me if you can!    https://play.google.com/store/apps/details?id=com.example.pulsar");
    }
}
