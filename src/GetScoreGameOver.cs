/*
 * Each frame copies scoreText's text into thisText with a ScoreA: prefix.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetScoreGameOver : MonoBehaviour {

    public Text scoreText;
    public Text thisText;

	void Start () {

    }
	
	void Update () {

        thisText.text = "ScoreA: " + scoreText.text;

    }
}
