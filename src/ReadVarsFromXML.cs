/*
 * Copies gameplay tuning values from PlayerPrefs into static fields of the mover, avatar color and
 * obstacle generator classes, falling back to a default for each missing key.
 */
using UnityEngine;
public class ReadVarsFromXML : MonoBehaviour
{

    public string localXmlLocationPC;
    
    void Awake()
    {

        // Runs in Awake, so the statics are set before the Start methods of objects loaded with
        // the same scene.
        getVarsFromAndroidLocal();
    }

    void getVarsFromAndroidLocal()
    { 
		CharacterMover.initialVelocity = PlayerPrefs.GetFloat("initialVelocity", 10);
        CharacterMover.maxVelocity = PlayerPrefs.GetFloat("maxVelocity", 25);
        CharacterMover.acceleration = PlayerPrefs.GetFloat("acceleration", 0.08f);
        AvatarColorChanger.initialPandaColor = PlayerPrefs.GetString("initialPandaColor", "Green");
        ObsGeneratorV3.firstObsColor = PlayerPrefs.GetString("initialObstacleColor", "Blue");
		ObsGeneratorV3.minBarHeight = PlayerPrefs.GetFloat("minObstacleHeight", 2);
        ObsGeneratorV3.maxBarHeight = PlayerPrefs.GetFloat("maxObstacleHeight", 15);
        ObsGeneratorV3.minGapHeight = PlayerPrefs.GetFloat("minGapHeight", 40);
        ObsGeneratorV3.maxGapHeight = PlayerPrefs.GetFloat("maxGapHeight", 75);
		// Stored as a string, with "False" as the default, not as a bool.
		ObsGeneratorV3.isTiered = PlayerPrefs.GetString("isTiered", "False");
	}

}
