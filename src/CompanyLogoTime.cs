/*
 * Waits waitTimeInSecs seconds after Start, then loads the scene named MainMenuScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CompanyLogoTime : MonoBehaviour {

    IEnumerator waitTimeInSecsFunc()
    {
        yield return new WaitForSeconds(waitTimeInSecs);
        Application.LoadLevel("MainMenuScene");
    }

    public int waitTimeInSecs;

    void Start ()
    {
        // The coroutine is started by its name string, so renaming the method breaks this call.
        StartCoroutine("waitTimeInSecsFunc");
    }

    void Update ()
    {
       
    }


}
