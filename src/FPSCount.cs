/*
 * Holds a static flag that starts true and that closeCrackAnims sets to false; being static, it
 * keeps its value across scene loads.
 */
using UnityEngine;

internal sealed class FPSCount : MonoBehaviour
{


    [SerializeField]
    internal float updateInterval;

	float fps;

    Animation ana;

	public static bool crackAnimFPSCheck = true;

	void Start() {

	}

    public void closeCrackAnims()
    {
        crackAnimFPSCheck = false;
    }

}
