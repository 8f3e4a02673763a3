/*
 * Runs game-over bookkeeping when other code raises the static restartTapFlag: it stops the ship's
 * motion, copies the score onto the game-over panel, stores a new high score and hides the ship
 * and its shields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GameOverCheck : MonoBehaviour {

    public static bool restartTapFlag;

    public Camera mainCamera;
    public Camera gameOverCamera;

    public static int temp;

    public GameObject ship;
    public SpriteRenderer shipRend;
    public SpriteRenderer blueShieldRend;
    public SpriteRenderer yellowShieldRend;

    public Text gameplayScore;
    
    public Text gameOverScore;
    public Text highScoreText;

    private int tempIntForScore;
    bool selectedGameOverPanel = false;

    public static string obstacleType;

    void Start () {
        // The flag is static and survives scene reloads, so each scene starts with it cleared.
        restartTapFlag = false;
    }
	
    public void doThingsForGameOver(){

        CharacterMover.velocity = 0f;
        CharacterMover.acceleration = 0f;

        gameOverScore.text = gameplayScore.text;		

        // The gameplay score text must hold only an integer; otherwise this throws and none of the
        // later steps run.
        tempIntForScore = Convert.ToInt32(gameOverScore.text);

        // A score equal to the stored high score is also written, which leaves the same value in
        // place.
        if (tempIntForScore >= PlayerPrefs.GetInt("Highscore", 0))
        {
            PlayerPrefs.SetInt("Highscore", tempIntForScore);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.Save();
        }

        highScoreText.text = PlayerPrefs.GetInt("Highscore").ToString();

        shipRend.enabled = false;
        blueShieldRend.enabled = false;
        yellowShieldRend.enabled = false;

        if (selectedGameOverPanel.Equals(false))
        {
            selectedGameOverPanel = true;
        }
    }
	
	void Update () {
        if (restartTapFlag.Equals(true))
        {
            restartTapFlag = false;

            doThingsForGameOver();
        }
	}

}
