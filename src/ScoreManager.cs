/*
 * Holds the run's score. Each AddScore increments it and updates the HUD label. At game over the
 * score is copied to the game-over label and compared with the "Highscore" value in PlayerPrefs,
 * which is updated when beaten.
 */
using UnityEngine;

using UnityEngine.UI;

internal sealed class ScoreManager : MonoBehaviour
{
	private static ScoreManager instance;
	
	[SerializeField]
    [Header("HUD Labels")]
    Text currentScoreText;

    [SerializeField]
    [Header("Game Over Labels")]
	Text gameOverCurrentScore;
	
	[SerializeField]
	Text highscoreText;
	
	#region Properties
	internal static ScoreManager Instance
	{
		get
		{
			if (instance != null)
			{
				return instance;
			}
			
			instance = FindObjectOfType(typeof (ScoreManager)) as ScoreManager;
			if (instance != null)
			{
				return instance;
			}
			
			GameObject go = new GameObject("ScoreManager");
			instance = go.AddComponent<ScoreManager>();
			
			return instance;
		}
	}

	internal Text CurrentScoreText
	{
		get { return currentScoreText; }
		set { currentScoreText = value; }		
	}
	
	internal Text GameOverCurrentScore
	{
		get { return gameOverCurrentScore; }
		set { gameOverCurrentScore = value; }		
	}
	
	internal Text HighscoreText
	{
		get { return highscoreText; }
		set { highscoreText = value; }		
	}

    /// <summary>
    /// An instance field, so it starts at 0 in each newly loaded scene's ScoreManager.
    /// </summary>
    internal int CurrentScore
    {
        get;
        set;
    }
	#endregion
	
	internal void AddScore()
	{
        CurrentScore++;

        CurrentScoreText.text = CurrentScore.ToString();
	}
	
	internal void RefreshGameOverLabels()
	{
        GameOverCurrentScore.text = CurrentScore.ToString();

        SaveHighscore();
    }
    
	internal void SaveHighscore()
	{
        // The comparison is strict. With 10 stored, a score of 12 saves and shows 12, while a
        // score of 10 shows the stored 10 and writes nothing.
        if (PlayerPrefs.GetInt("Highscore", 0) < CurrentScore)
        {
            PlayerPrefs.SetInt("Highscore", CurrentScore);
            HighscoreText.text = CurrentScore.ToString();
        }
        else
        {
            // GetInt without a default returns 0 when the key is absent.
            HighscoreText.text = PlayerPrefs.GetInt("Highscore").ToString();
        }
	}
}
