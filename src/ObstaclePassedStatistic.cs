/*
 * Declares a static int field and a private Text field, with no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObstaclePassedStatistic : MonoBehaviour {

    public static int obstaclePassedStatistic;

    Text numOfPassedText;
}
