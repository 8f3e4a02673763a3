/*
 * Defines an empty component whose public constructor does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColDetectGreenObs : MonoBehaviour {

    public ColDetectGreenObs()
    {
    }
}
