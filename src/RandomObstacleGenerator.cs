/*
 * Starts two seconds after Start, then every spawnFreqInSecs seconds clones one of two scene
 * objects, found by name, at the generator's position. The color is picked at random each time.
 */
using UnityEngine;

public class RandomObstacleGenerator : MonoBehaviour {

    public Vector3 randomPositionGap;

    Vector3 currentGeneratorPos;

    GameObject blueObstacleForRandom;
    GameObject greenObstacleForRandom;

    float randomScale;

    Transform randomScaleTransform;

    public float spawnFreqInSecs;

    int randomTime1;

    Time timeInterval;

    int tempForColor;

    void Start()
    {
        blueObstacleForRandom = GameObject.Find("BlueObstacleForRandom");
        greenObstacleForRandom = GameObject.Find("GreenObstacleForRandom");

        InvokeRepeating("spawnRandomObstacle", 2f, spawnFreqInSecs);
    }
    

    void spawnRandomObstacle()
    {
        // The gap is reset to zero on each spawn, so any value set on the public field has no
        // lasting effect.
        randomPositionGap = Vector3.zero;
        // The integer Random.Range excludes its upper bound, so this yields 1 (green) or 2 (blue)
        // with equal odds.
        tempForColor = Random.Range(1, 3);
        currentGeneratorPos = this.transform.position;

        if (tempForColor.Equals(1))
        {
            Instantiate(greenObstacleForRandom, currentGeneratorPos + randomPositionGap, Quaternion.identity);
        }
        else if (tempForColor.Equals(2))
        {
            Instantiate(blueObstacleForRandom, currentGeneratorPos + randomPositionGap, Quaternion.identity);
        }

        Debug.Log("Obstacle Created");
    }

    void Update()
    {
    }



}
