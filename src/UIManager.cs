/*
 * Shows one panel at a time within two separate groups: menu panels (main menu, menu loading) and
 * game panels (loading, HUD, game over). Each Open method closes every panel in its own group,
 * then activates its target, and leaves the other group alone. So a scene needs assigned fields
 * only for the group it uses. The manager also keeps the screen awake and quits when Escape is
 * pressed.
 */
using UnityEngine;

public sealed class UIManager : MonoBehaviour
{
	private static UIManager instance;

	[SerializeField]
	[Header("Menu Panels")]
	GameObject mainMenuPanel;

	[SerializeField]
	GameObject menuLoadingPanel;	
	
	[SerializeField]
	[Header("Game Panels")]
	GameObject gameOverPanel;
	
	[SerializeField]
	GameObject loadingPanel;
	
	[SerializeField]
	GameObject hudPanel;

	#region Properties
	internal static UIManager Instance
	{
		get
		{
			if (instance != null)
			{
				return instance;
			}

			instance = FindObjectOfType(typeof (UIManager)) as UIManager;
			if (instance != null)
			{
				return instance;
			}

			GameObject go = new GameObject("UIManager");
			instance = go.AddComponent<UIManager>();

			return instance;
		}
	}

	internal GameObject MainMenuPanel
	{
		get { return mainMenuPanel; }
		set { mainMenuPanel = value; }
	}

	internal GameObject MenuLoadingPanel
	{
		get { return menuLoadingPanel; }
		set { menuLoadingPanel = value; }
	}
	
	internal GameObject GameOverPanel
	{
		get { return gameOverPanel; }
		set { gameOverPanel = value; }
	}
	
	internal GameObject LoadingPanel
	{
		get { return loadingPanel; }
		set { loadingPanel = value; }
	}
	
	internal GameObject HudPanel
	{
		get { return hudPanel; }
		set { hudPanel = value; }
	}
	#endregion

	void Awake()
	{
        // Stops the device screen from dimming or locking while the app runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void Update()
	{
        // Escape is also the Android back button, so back quits the app from any screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
	
	void CloseAllMenuPanels()
	{
		MainMenuPanel.SetActive(false);
		MenuLoadingPanel.SetActive(false);
	}
	
	void CloseAllGamePanels()
	{
		LoadingPanel.SetActive(false);
		HudPanel.SetActive(false);
		GameOverPanel.SetActive(false);
	}
	
	internal void OpenMainMenuPanel()
	{
		CloseAllMenuPanels();
		MainMenuPanel.SetActive(true);
	}

	/// <summary>
	/// Used by ButtonEvents.ButtonPlay before the gameplay scene loads.
	/// </summary>
	internal void OpenMenuLoadingPanel()
	{
		CloseAllMenuPanels();
		MenuLoadingPanel.SetActive(true);
	}
	
	internal void OpenGameOverPanel()
	{
		CloseAllGamePanels();
		// Called from GameStateManager.GameOver, which hides the HUD and the loading panel.
		GameOverPanel.SetActive(true);
	}

	internal void OpenHudPanel()
	{
		CloseAllGamePanels();
		HudPanel.SetActive(true);
	}

	internal void OpenLoadingPanel()
	{
		CloseAllGamePanels();
		// Used by ButtonEvents.ButtonRestart while the current scene reloads.
		LoadingPanel.SetActive(true);
	}
}
