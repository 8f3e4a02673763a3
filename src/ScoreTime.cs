using UnityEngine;

public class ScoreTime : MonoBehaviour {

    //2 variable define to calculate score according to time
    public static float currentTime;
    public static float startTime;

    //when object is active 
    void Start(){
		currentTime = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	
	//at each frame if counts time 
    void Update()
    {
        // Truncated to whole seconds, so the score based on time advances once per second. For
        // example, 3.9 seconds gives 3.
        currentTime = (int)(Time.timeSinceLevelLoad);
	}
}
