/*
 * Each frame shows the elapsed score time in this object's Text, wrapped with Time: and secs.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetScore : MonoBehaviour {

    Text score;
    GameObject tempGameObject;

	void Start () {
        score = GetComponent<Text>();
	}
	
	void Update () {

        score.text = "Time: " + ScoreTime.currentTime + " secs";

    }
}
