/*
 * Builds colored bands of asteroids stacked upward and keeps adding more. Start builds four bands;
 * after that, each band's AsteroidControls calls GenerateInitialObstacles when its band drops
 * below the camera, so one band is added above for each band removed. Each call advances
 * currentPosition.y past the previous band plus a random gap. It then makes a Group object at the
 * band's top line, holding both line instances and a random asteroid bundle, and records the group
 * in Obstacles. Finally, the color for the next call flips or is picked at random, depending on
 * isTiered and the tutorial state.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class ObsGeneratorV3 : MonoBehaviour {

    Vector3 currentGeneratorPos;

    public GameObject blueObstacleForRandom;
    public GameObject greenObstacleForRandom;
    
    public static float minBarHeight;
    public static float maxBarHeight;
    public static string firstObsColor;

    public float emptySpaceHeight;
    public static float minGapHeight;
    public static float maxGapHeight;

    public static string isTiered;

    public int numOfObs;
    int counter;

    /// <summary>
    /// Color of the next band to build; empty only before the first band.
    /// </summary>
    public string lastobs = string.Empty;

    public GameObject blueLineAbove;
    public GameObject blueLineBottom;

    public GameObject yellowLineAbove;
    public GameObject yellowLineBottom;

    public GameObject[] yellowAsteroids;
    public GameObject[] blueAsteroids;

    Vector3 asteroidGeneratorPosition;

    /// <summary>
    /// Only y changes: it holds the next band's bottom-line height, with x and z left at 0.
    /// </summary>
    Vector3 currentPosition = Vector3.zero;

    private GameObject parent;
    private GameObject bottom;
    private GameObject above;


    /// <summary>
    /// Height of the band built last; the next SetProperties adds it before a new height is rolled,
    /// and it is 0 on the first call.
    /// </summary>
    private float areaInterval;

    private string[] colorNames = new string[]
    {
        "Green",
        "Blue"
    };

    private Tutorial tutorial;
    /// <summary>
    /// Live band groups; each AsteroidControls removes its own entry before destroying its group.
    /// </summary>
    internal List<GameObject> Obstacles { get; set; }
    
    void Start() {

        tutorial = FindObjectOfType<Tutorial>();
        Obstacles = new List<GameObject>();
        // The field is static and survives scene reloads, so each gameplay start sets it back.
        Events.currentIndexOfGenerator = 2;

        for (int i = 0; i < 4; i++)
        {
            GenerateInitialObstacles();
        }
        
    }

    public void GenerateInitialObstacles()
    {
        // Raises currentPosition.y past the previous band by a random gap before this band is placed.
        SetProperties();

        parent = new GameObject("Group");
        parent.transform.position = Vector3.zero;
        // AddComponent runs the new component's OnEnable at once, so its scene references are
        // found before the lines are assigned below.
        AsteroidControls asteroidControl = parent.AddComponent<AsteroidControls>();

        areaInterval = UnityEngine.Random.Range(minBarHeight, maxBarHeight);

        // A Green band is built from the yellow line and asteroid prefabs, and tags the group with
        // the color string Green for the ship comparison.
        if (lastobs == "Green")
        {
            bottom = Instantiate(yellowLineBottom, currentPosition, yellowLineBottom.transform.rotation) as GameObject;
            above = Instantiate(yellowLineAbove, new Vector3(currentPosition.x,currentPosition.y + areaInterval,0), yellowLineAbove.transform.rotation) as GameObject;

            // The group is moved to the top line before the lines are parented; reparenting keeps
            // world positions, so the lines stay in place and the group's y equals the top line's
            // y.
            parent.transform.position = above.transform.position;
            bottom.transform.parent = parent.transform;
            above.transform.parent = parent.transform;

            asteroidControl.bottomLine = bottom.transform;
            asteroidControl.aboveLine = above.transform;

            asteroidControl.color = "Green";

            // fill the empty space by random asteroid bundle with color
            randomYellowAsteroidGenerator(asteroidGeneratorPosition, above.transform.position, bottom.transform.position, counter, parent.transform); 
        }
        else
        {
            bottom = Instantiate(blueLineBottom, currentPosition, blueLineBottom.transform.rotation) as GameObject;
            above = Instantiate(blueLineAbove, new Vector3(currentPosition.x, currentPosition.y + areaInterval, 0), blueLineAbove.transform.rotation) as GameObject;
            
            parent.transform.position = above.transform.position;
            bottom.transform.parent = parent.transform;
            above.transform.parent = parent.transform;

            asteroidControl.bottomLine = bottom.transform;
            asteroidControl.aboveLine = above.transform;
            asteroidControl.color = "Blue";

            // fill the empty space by random asteroid bundle with color
            randomBlueAsteroidGenerator(asteroidGeneratorPosition, above.transform.position, bottom.transform.position, counter, parent.transform);
        }

        counter++;
        Obstacles.Add(parent);

        // When isTiered holds neither True nor False, lastobs is left as it is and the same color
        // repeats.
        if (isTiered.Contains("True"))
        {
            if (lastobs == "Green")
            {
                lastobs = "Blue";
            }
            else
            {
                lastobs = "Green";
            }

        }
        else if (isTiered.Contains("False"))
        {
            if (tutorial.IsTutorialPlayed)
            {
                lastobs = colorNames[UnityEngine.Random.Range(0, colorNames.Length)];
            }
            else
            {
                // wait to tutorial for randomized colors when first played
                if (lastobs == "Green")
                {
                    lastobs = "Blue";
                }
                else
                {
                    lastobs = "Green";
                }
            }
        }
    }

    private void SetProperties()
    {
        // On the first call firstObsColor is flipped: Green yields a first band of Blue, and any
        // other value, null included, yields Green.
        if (lastobs == string.Empty)
        {
            // get first object color from xmlControl
            lastobs = firstObsColor;

            if (lastobs == "Green")
            {
                lastobs = "Blue";
            }
            else
            {
                lastobs = "Green";
            }
        }

        // A gap between minGapHeight and maxGapHeight, both inclusive. The previous band's height and
        // this gap advance currentPosition.y.
        emptySpaceHeight = UnityEngine.Random.Range(ObsGeneratorV3.minGapHeight, ObsGeneratorV3.maxGapHeight);
        // Example: on the first call, a 12-unit gap puts the bottom line at 0 + 0 + 12 = 12; if
        // that band rolls a height of 18 and the next gap is 15, the next bottom line lands at 12
        // + 18 + 15 = 45.
        currentPosition.y = currentPosition.y + areaInterval + emptySpaceHeight;
    }

    /// <summary>
    /// Fills one band with asteroids between its two line heights. The count depends on band
    /// height: under 15 gives 6 to 9, 15 to 20 gives 8 to 14, and over 20 gives 10 to 16, because
    /// the integer Range excludes its top value.
    /// </summary>
    public void randomYellowAsteroidGenerator(Vector3 currentPositionVector, Vector3 upperPositionVector, Vector3 lowerPositionVector, int indexOfAsteroidBundle,Transform parent) {

        GameObject asteroidObj;

        float barHeight;
        float tempForPosition;
        float tempForPositionX;
        int asteroidBundleAmount = 1;

        // set asteroid amount in a bundle

        barHeight = upperPositionVector.y - lowerPositionVector.y;
        
        if (barHeight < 15f){
			asteroidBundleAmount = UnityEngine.Random.Range(6,10);
		}
		else if(barHeight >= 15f && barHeight <= 20f) {
			asteroidBundleAmount = UnityEngine.Random.Range(8,15);
		}
		else if(barHeight > 20f) {
			asteroidBundleAmount = UnityEngine.Random.Range(10,17);
		}

        // create all asteroids in a bundle
        for (int i = 0; i < asteroidBundleAmount; i++)
        {

            // Requires a non-empty yellowAsteroids array; each asteroid picks its prefab
            // independently.
            asteroidObj = yellowAsteroids[UnityEngine.Random.Range(0, yellowAsteroids.Length)];

            // set asteroid position randomly
            tempForPosition = UnityEngine.Random.Range(lowerPositionVector.y, upperPositionVector.y);

            currentPositionVector.y = tempForPosition;

            // x is drawn from -30 to 30 regardless of currentPositionVector.x.
            tempForPositionX = UnityEngine.Random.Range(-30f, 30f);

            asteroidObj = Instantiate(asteroidObj, new Vector3(tempForPositionX, currentPositionVector.y, currentPositionVector.z), Quaternion.identity) as GameObject;

            asteroidObj.SetActive(true);
            // Parenting to the group means the asteroids are destroyed along with it.
            asteroidObj.transform.parent = parent;
            

        }

    }

    /// <summary>
    /// Uses the same counts, ranges and parenting as the yellow version, drawing from
    /// blueAsteroids.
    /// </summary>
    public void randomBlueAsteroidGenerator(Vector3 currentPositionVector, Vector3 upperPositionVector, Vector3 lowerPositionVector, int indexOfAsteroidBundle, Transform parent) {

        GameObject asteroidObj;

        float barHeight;
        float tempForPosition;
        float tempForPositionX;
        int asteroidBundleAmount = 1;

        // set asteroid amount in a bundle

        barHeight = upperPositionVector.y - lowerPositionVector.y;

        if (barHeight < 15f)
        {
            asteroidBundleAmount = UnityEngine.Random.Range(6, 10);
        }
        else if (barHeight >= 15f && barHeight <= 20f)
        {
            asteroidBundleAmount = UnityEngine.Random.Range(8, 15);
        }
        else if (barHeight > 20f)
        {
            asteroidBundleAmount = UnityEngine.Random.Range(10, 17);
        }

        // create all asteroids in a bundle
        for (int i = 0; i < asteroidBundleAmount; i++)
        {
            asteroidObj = blueAsteroids[UnityEngine.Random.Range(0, blueAsteroids.Length)];

            // set asteroid position randomly
            tempForPosition = UnityEngine.Random.Range(lowerPositionVector.y, upperPositionVector.y);

            currentPositionVector.y = tempForPosition;

            tempForPositionX = UnityEngine.Random.Range(-30f, 30f);

            asteroidObj = Instantiate(asteroidObj, new Vector3(tempForPositionX, currentPositionVector.y, currentPositionVector.z), Quaternion.identity) as GameObject;

            asteroidObj.SetActive(true);
            asteroidObj.transform.parent = parent;
        }

    }

    internal void DestroyAllObstacles()
    {
        
        foreach (var obstacle in Obstacles)
        {
            Destroy(obstacle);
        }
        // Destroy takes effect at the end of the frame, while the list is emptied at once; child
        // lines and asteroids go with their groups.
        Obstacles.Clear();
    }
    
}
