using UnityEngine;
using UnityEngine.UI;

public class GetHighScoreMainMenu : MonoBehaviour {

    public static Text highScoreText;

	// Use this for initialization
	void Start()
{
    // Shows the stored high score, which reads as 0 when none has been saved.
    highScoreText = GetComponent<Text>();

    highScoreText.text = "High Score: " + PlayerPrefs.GetInt("Highscore");
}

	// Update is called once per frame
	void Update () {
	
	}
}
