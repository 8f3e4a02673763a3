/*
 * Spawns obstacles on a repeating timer, alternating green and blue, at the generator's position.
 * The first color comes from the static firstObsColor. Before each spawn, the X scale of each
 * template is redrawn within its range, but only while its current X is below
 * scaleSizeXLimitCheck. The templates themselves are modified, so a scale carries over into later
 * clones.
 */
using UnityEngine;

public class RandomObstacleGeneratorSequential : MonoBehaviour
{
	
    public Vector3 randomPositionGap;

    Vector3 currentGeneratorPos;

    public GameObject blueObstacleForRandom;
	public  GameObject greenObstacleForRandom;

    float randomScale;

    Transform randomScaleTransform;

    public float spawnFreqInSecs;

	public float minScaleXGreenObs;
	public float maxScaleXGreenObs;
	
	public float minScaleXBlueObs;
	public float maxScaleXBlueObs;
	public float scaleSizeXLimitCheck;
	
	public float minScaleYGreenObs;
	public float maxScaleYGreenObs;
	
	public float minScaleYBlueObs;
	public float maxScaleYBlueObs;
	public float scaleSizeYLimitCheck;
	
    int randomTime1;

    Time timeInterval;

    int tempForColor;
	
	float tempForScale;
	
	bool colorSwitch;

    public float startDelayInSecs;
    
    /// <summary>
    /// Static and set by other code before Start. "Green" starts with green and "Blue" with blue.
    /// Any other string leaves colorSwitch at false, so blue comes first.
    /// </summary>
    public static string firstObsColor;

    void Start()
    {
        // InvokeRepeating calls the method by its name, so renaming spawnRandomObstacle stops
        // spawning without a compile error.
        InvokeRepeating("spawnRandomObstacle", startDelayInSecs, spawnFreqInSecs);

        if (firstObsColor.Equals("Green"))
        {
            colorSwitch = true;
        }
        else if (firstObsColor.Equals("Blue"))
        {
            colorSwitch = false;
        }
        
    }

    void spawnRandomObstacle()
    {
        randomPositionGap = Vector3.zero;

		tempForScale = Random.Range(minScaleXGreenObs, maxScaleXGreenObs);
		
		Vector3 tempGreenScale = greenObstacleForRandom.transform.localScale;
		tempGreenScale.x = tempForScale;
		
		// The test checks the template's current scale, not the new draw. With a limit of 5 and a
		// range of 2 to 8, drawing 6 once freezes green at 6 for all later spawns.
		if(greenObstacleForRandom.transform.localScale.x < scaleSizeXLimitCheck)
		{
			greenObstacleForRandom.transform.localScale = tempGreenScale;
		}
		
		tempForScale = Random.Range(minScaleXBlueObs, maxScaleXBlueObs);
		
		Vector3 tempBlueScale = blueObstacleForRandom.transform.localScale;
		tempBlueScale.x = tempForScale;
		
		// Blue is checked against the same X limit as green.
		if(blueObstacleForRandom.transform.localScale.x < scaleSizeXLimitCheck)
		{
			blueObstacleForRandom.transform.localScale = tempBlueScale;
		}
		
        currentGeneratorPos = this.transform.position;
		
        // The flag flips after every spawn, giving G, B, G, B when firstObsColor is "Green".
        if (colorSwitch.Equals(true))
        {
            Instantiate(greenObstacleForRandom, currentGeneratorPos + randomPositionGap, Quaternion.identity);
			colorSwitch = false;
        }
        else if (colorSwitch.Equals(false))
        {
		    Instantiate(blueObstacleForRandom, currentGeneratorPos + randomPositionGap, Quaternion.identity);
			colorSwitch = true;
        }


    }
}
