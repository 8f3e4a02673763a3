/*
 * Ends a run. GameOver clears the obstacles, swaps the ship for the explosion, shows the game-over
 * panel, refreshes the score labels and sets the state. It then plays a sound, sends an analytics
 * event and the leaderboard score, and every fifth game shows an interstitial ad. PlayedGameCount
 * is static, so it keeps counting across scene reloads, while the other fields are per scene.
 */
using UnityEngine;

using AtomAnalyticsSystem;

public class GameStateManager : MonoBehaviour {
	static GameStateManager instance;
	
	[SerializeField]
	GameObject ship;
	
	[SerializeField]
	GameObject explosion;

	[SerializeField]
	UIManager uiMng;
	
	[SerializeField]
	ScoreManager scoreMng;
	
	[SerializeField]
	SoundManager soundMng;
	
	[SerializeField]
	ObsGeneratorV3 obsGenerator;

	#region Properties
	internal static GameStateManager Instance
	{
		get
		{
			if (instance != null)
			{
				return instance;
			}
			
			instance = FindObjectOfType(typeof (GameStateManager)) as GameStateManager;
			if (instance != null)
			{
				return instance;
			}
			
			GameObject go = new GameObject("GameStateManager");
			instance = go.AddComponent<GameStateManager>();
			
			return instance;
		}
	}
	
	internal GameObject Ship
	{
		get { return ship; }
		set { ship = value; }
	}
	
	internal GameObject Explosion
	{
		get { return explosion; }
		set { explosion = value; }
	}
	
	internal UIManager UiMng
	{
		get { return uiMng; }
		set { uiMng = value; }
	}
	
	internal ScoreManager ScoreMng
	{
		get { return scoreMng; }
		set { scoreMng = value; }
	}
	
	internal SoundManager SoundMng
	{
		get { return soundMng; }
		set { soundMng = value; }
	}
	
	internal ObsGeneratorV3 ObsGenerator
	{
		get { return obsGenerator; }
		set { obsGenerator = value; }
	}

	/// <summary>
	/// Set by other code. It is sent as the third field of the game-over analytics event.
	/// </summary>
	internal string ObstacleType
	{
		get;
		set;
	}
	
	internal GameStates GameState
	{
		get;
		set;
	}
    /// <summary>
    /// Counts the games ended since the app started. A restart reloads the scene but keeps this
    /// value.
    /// </summary>
    internal static int PlayedGameCount
    {
        get;
        set;
    }
	#endregion
	
	internal void GameOver()
	{
		obsGenerator.DestroyAllObstacles();

		Ship.SetActive(false);
		Explosion.SetActive(true);
		
		UiMng.OpenGameOverPanel();
		
		// Runs after the score is final, because it also saves the high score.
		ScoreMng.RefreshGameOverLabels();
		
		GameState = GameStates.GameOver;
		
		SoundMng.PlayGameOverSound();

		// The event fields are "G", the score as text and ObstacleType.
		AtomAnalyticsSystem.AtomAnalytics.SendCustomEvent(new string[] { "G", scoreMng.CurrentScore.ToString(), ObstacleType});

        GPGSManager.Instance.SendLeaderboard(ScoreMng.CurrentScore);

        PlayedGameCount++;
        // For example, a count of 5, 10 or 15 shows the ad, while a count of 1 through 4 does not.
        if (PlayedGameCount > 0 &&
            PlayedGameCount % 5 == 0)
        {
            GoogleAdsManager.ShowInterstitial();
        }
	}
}

	#region Enum definition
	internal enum GameStates
	{
		Start = 0,
		GameOver
	};
	#endregion
