/*
 * Caches this object's Text component in a static field on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetHighScore : MonoBehaviour {

    public static Text highScore;

    void Start ()
    {
        highScore = GetComponent<Text>();
    }
}
