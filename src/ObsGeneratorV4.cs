/*
 * Spawns blue bars on a timer: after startDelayInSecs, and then every spawnFreqInSecs, it resizes
 * the bar prefab and places a copy above this object by a random gap. It lines the bar's bottom
 * and top edges with line sprites and fills it with a random bundle of blue asteroids. Each spawn
 * measures from this object's current position, not from the previous bar. The yellow bundle
 * method rescales each asteroid prefab at random, while the blue one keeps scale but holds
 * asteroids inside the bar edges.
 */
using UnityEngine;

public class ObsGeneratorV4 : MonoBehaviour {

    Vector3 currentGeneratorPos;

    public GameObject blueObstacleForRandom;
    public GameObject greenObstacleForRandom;

    Transform randomScaleTransform;

    int randomTime1;

    public Vector3 randomPositionGap;

    float randomScale;
    Time timeInterval;

    int tempForPosition;
    float tempForBarHeight;
    float tempForGap;
    int tempForColor;
    float tempForScaleX;
    float tempForScaleY;

    bool colorSwitch;

    public float spawnFreqInSecs;
    public static float minBarHeight;
    public static float maxBarHeight;
    public float startDelayInSecs;
    public static string firstObsColor;

    float barHeight;
    public float barWidth;

    public float emptySpaceHeight;
    public static float minGapHeight;
    public static float maxGapHeight;

    public float minAsteroidScale;
    public float maxAsteroidScale;

    public int numOfObs;
    int counter;

    public GameObject asteroid;

    public GameObject blueLineAbove;
    public GameObject blueLineBottom;

    public GameObject yellowLineAbove;
    public GameObject yellowLineBottom;

    Vector3 tempVector;

    public GameObject[] yellowAsteroids;
    public GameObject[] blueAsteroids;

    public GameObject asteroidGenerator;
    Vector3 asteroidGeneratorPosition;

    int screenWidth;
    int screenHeight;
    
    void Start() {

        // Invoked by method name string, so renaming spawnRandomObstaclePair breaks the timer.
        InvokeRepeating("spawnRandomObstaclePair", startDelayInSecs, spawnFreqInSecs);
    }
    
    void spawnRandomObstaclePair() {

        Vector3 currentPositionVector = Vector3.zero;
        currentPositionVector = gameObject.transform.position;
        // Supplies the asteroids' x and z; its y is replaced with the bar's centre below.
        asteroidGeneratorPosition = asteroidGenerator.transform.position;
        barHeight = UnityEngine.Random.Range(minBarHeight, maxBarHeight);

        // Writes to the referenced prefab's own scale, barWidth across and the random bar height up,
        // so the instance made below copies both.
        Vector3 theScale = blueObstacleForRandom.transform.localScale;

        theScale.x = barWidth;
        theScale.y = barHeight;

        blueObstacleForRandom.transform.localScale = theScale;

        // Half the bar's height in world units, read from the renderer bounds; the bar's edges are
        // the centre plus and minus this.
        tempVector = new Vector3(0f, blueObstacleForRandom.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);

        emptySpaceHeight = UnityEngine.Random.Range(minGapHeight, maxGapHeight);
        // Example: with this object at y 50 and a gap of 4, the bar's centre is 54; with a
        // half-height of 1.5 it spans 52.5 to 55.5.
        currentPositionVector.y = currentPositionVector.y + emptySpaceHeight;

        Instantiate(blueObstacleForRandom, currentPositionVector, Quaternion.identity);

        // Each line is shifted inward by its own half-height so that its outer edge meets the
        // bar's edge.
        Instantiate(blueLineBottom, currentPositionVector - tempVector + new Vector3(0f, blueLineBottom.GetComponent<SpriteRenderer>().bounds.extents.y, 0f), blueLineBottom.transform.rotation);
        Instantiate(blueLineAbove, currentPositionVector + tempVector - new Vector3(0f, blueLineAbove.GetComponent<SpriteRenderer>().bounds.extents.y, 0f), blueLineAbove.transform.rotation);

        asteroidGeneratorPosition.y = currentPositionVector.y;

        randomBlueAsteroidGenerator(asteroidGeneratorPosition, currentPositionVector + tempVector , currentPositionVector - tempVector);


    }

    public void randomYellowAsteroidGenerator(Vector3 currentPositionVector, Vector3 upperPositionVector, Vector3 lowerPositionVector) {

        
        GameObject asteroidObj;

        float barHeight;
        float tempForPosition;
        float tempForPositionX;
        int asteroidBundleAmount = 1;

        // set asteroid amount in a bundle

        barHeight = upperPositionVector.y - lowerPositionVector.y;
        // Counts are fixed by bar height: under 2.2 gives 25, 2.2 to 3 gives 30, and over 3 gives
        // 45; a bar 2.5 high gets 30.
        if (barHeight < 2.2f){
			asteroidBundleAmount = 25;
		}
		else if(barHeight >= 2.2f && barHeight <= 3f) {
			asteroidBundleAmount = 30;
		}
		else if(barHeight > 3f) {
			asteroidBundleAmount = 45;
		}

        // create all asteroids in a bundle
        for (int i = 0; i < asteroidBundleAmount; i++)
        {

            asteroidObj = yellowAsteroids[UnityEngine.Random.Range(0, yellowAsteroids.Length)];

            // barHeight is reused as a uniform scale from 0.3 to 1.5, after the count has been
            // fixed.
            barHeight = UnityEngine.Random.Range(0.3f, 1.5f);

            Vector3 theScale = asteroidObj.transform.localScale;

            theScale.x = barHeight;
            theScale.y = barHeight;

            // The scale is written to the prefab itself, so the copy takes it and the prefab keeps
            // it afterward.
            asteroidObj.transform.localScale = theScale;

            // set asteroid position randomly
            tempForPosition = UnityEngine.Random.Range(lowerPositionVector.y, upperPositionVector.y);

            currentPositionVector.y = tempForPosition;

            // World x of the screen's right edge; each asteroid is offset from 0 to 1.8 times this
            // value to the right of currentPositionVector.x.
            Vector3 screenBounds = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
            tempForPositionX = UnityEngine.Random.Range(0f, screenBounds.x * 1.8f);

            Instantiate(asteroidObj, currentPositionVector + new Vector3(tempForPositionX, 0f, 0f), Quaternion.identity);

        }
        

    }

    public void randomBlueAsteroidGenerator(Vector3 currentPositionVector, Vector3 upperPositionVector, Vector3 lowerPositionVector)
    {
        GameObject asteroidObj;
        Vector3 tempVector;

        float barHeight;
        float tempForPosition;
        float tempForPositionX;
        int asteroidBundleAmount = 1;

        // set asteroid amount in a bundle

        barHeight = upperPositionVector.y - lowerPositionVector.y;
        if (barHeight < 2.2f)
        {
            asteroidBundleAmount = 25;
        }
        else if (barHeight >= 2.2f && barHeight <= 3f)
        {
            // The middle band here yields 35, unlike 30 in the yellow version.
            asteroidBundleAmount = 35;
        }
        else if (barHeight > 3f)
        {
            asteroidBundleAmount = 45;
        }

        // create all asteroids in a bundle
        for (int i = 0; i < asteroidBundleAmount; i++)
        {
            asteroidObj = blueAsteroids[UnityEngine.Random.Range(0, blueAsteroids.Length)];

            // The y range is narrowed by the asteroid's half-height at both ends so the asteroid
            // stays inside the bar.
            tempVector = upperPositionVector - new Vector3(0f, asteroidObj.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);

            Vector3 lower = lowerPositionVector + new Vector3(0f, asteroidObj.GetComponent<SpriteRenderer>().bounds.extents.y, 0f);

            // set asteroid position randomly
            tempForPosition = UnityEngine.Random.Range(lower.y, tempVector.y);

            currentPositionVector.y = tempForPosition;

            Vector3 screenBounds = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
            tempForPositionX = UnityEngine.Random.Range(0f, screenBounds.x * 1.8f);

            Instantiate(asteroidObj, currentPositionVector + new Vector3(tempForPositionX, 0f, 0f), Quaternion.identity);


        }
    }

    void Update() {
        
    }
}
