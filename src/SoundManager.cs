/*
 * Keeps a single sound on/off setting under the "Music" key in PlayerPrefs. The setting drives the
 * global AudioListener volume, the main menu's music button sprite, and a gate in each play
 * method. Awake reads the saved value and applies it. ToggleMusicVolume flips it through the same
 * SetMusicTo path, so the saved value, the volume and the sprite stay in step.
 */
using UnityEngine;
using UnityEngine.UI;
internal sealed class SoundManager : MonoBehaviour
{
	private static SoundManager instance;

	[SerializeField]
	[Header("Menu Sounds")]
	AudioSource playButtonSnd;

	[SerializeField]
	Sprite musicOnSprite;

	[SerializeField]
	Sprite musicOffSprite;

	[SerializeField]
	Image musicButton;

	[SerializeField]
	[Header("Game Sounds")]
	AudioSource gameOverSnd;
	
	[SerializeField]
	AudioSource shieldSnd;
	
	[SerializeField]
	AudioClip blueShieldClip;
	
	[SerializeField]
	AudioClip yellowShieldClip;

	#region Properties
	internal static SoundManager Instance
	{
		get
		{
			if (instance != null)
			{
				return instance;
			}
			
			instance = FindObjectOfType(typeof (SoundManager)) as SoundManager;
			if (instance != null)
			{
				return instance;
			}
			
			GameObject go = new GameObject("SoundManager");
			instance = go.AddComponent<SoundManager>();
			
			return instance;
		}
	}
	
	internal AudioSource PlayButtonSnd
	{
		get { return playButtonSnd; }
		set { playButtonSnd = value; }
	}

	internal Sprite MusicOnSprite
	{
		get { return musicOnSprite; }
		set { musicOnSprite = value; }
	}

	internal Sprite MusicOffSprite
	{
		get { return musicOffSprite; }
		set { musicOffSprite = value; }
	}

	internal Image MusicButton
	{
		get { return musicButton; }
		set { musicButton = value; }
	}
	
	internal AudioSource GameOverSnd
	{
		get { return gameOverSnd; }
		set { gameOverSnd = value; }
	}
	
	internal AudioSource ShieldSnd
	{
		get { return shieldSnd; }
		set { shieldSnd = value; }
	}
	
	internal AudioClip BlueShieldClip
	{
		get { return blueShieldClip; }
		set { blueShieldClip = value; }
	}
	
	internal AudioClip YellowShieldClip
	{
		get { return yellowShieldClip; }
		set { yellowShieldClip = value; }
	}

	internal bool IsMusicOn
	{
		get;
		set;
	}
	#endregion
	
	private void Awake()
	{
		Initialize();
	}
	
	private void Initialize()
	{
		// The default of 1 means sound is on when the key has never been saved.
		IsMusicOn = PlayerPrefs.GetInt("Music", 1) == 1 ? true : false;
		SetMusicTo(IsMusicOn);
	}

	internal void SetMusicTo(bool isOn)
	{
		IsMusicOn = isOn;
		PlayerPrefs.SetInt("Music", isOn ? 1 : 0);
		// AudioListener.volume is global, so turning off "music" silences every sound in the app.
		AudioListener.volume = isOn ? 1 : 0;

        // The button sprite is updated only in scenes whose name contains "MainMenu". In other
        // scenes MusicButton is not touched and may be unassigned.
        if (Application.loadedLevelName.Contains("MainMenu"))
        {
            MusicButton.sprite = isOn ? MusicOnSprite : MusicOffSprite;
        }
	}
	
	/// <summary>
	/// Public so that a UI button can call it.
	/// </summary>
	public void ToggleMusicVolume()
	{
		IsMusicOn = !IsMusicOn;
		SetMusicTo(IsMusicOn);
    }

	#region Play Sound methods
	internal void PlayGameOverSound()
	{
        // Play is skipped when sound is off, on top of the zero volume.
        if (IsMusicOn)
		{
			GameOverSnd.Play();
		}
	}
	
	internal void PlayBlueShieldSound()
	{
        if (IsMusicOn)
		{
			// Both shield sounds share one AudioSource. Swapping the clip and calling Play cuts
			// off whichever shield sound was still playing.
			ShieldSnd.clip = BlueShieldClip;
			ShieldSnd.Play();
		}
	}
	
	internal void PlayYellowShieldSound()
	{
        if (IsMusicOn)
		{
			ShieldSnd.clip = YellowShieldClip;
			ShieldSnd.Play();
		}
	}
	
	internal void PlayButtonSound()
	{
        if (IsMusicOn)
		{
			PlayButtonSnd.Play();
		}
	}
	#endregion	
}
