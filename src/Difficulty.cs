/*
 * Each frame copies the score time, truncated to an integer, into currentTime.
 */
using UnityEngine;

public class Difficulty : MonoBehaviour {

    public int currentTime;
    int i =0;

	void Start () {

	}
	
	void Update () {

		currentTime = (int)ScoreTime.currentTime;
			
	        
	}
}
