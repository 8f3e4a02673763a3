using UnityEngine;

public class MainCameraInit : MonoBehaviour {

    public Camera mainCamera;
    public Camera gameOverCamera;
	// Use this for initialization
	void Start () {

	}

    /// <summary>
    /// These two helpers always leave exactly one of the two cameras enabled.
    /// </summary>
    void startMainCamera()
    {
        mainCamera.enabled = true;
        gameOverCamera.enabled = false;

    }

    void startGameOverCamera()
    {
        mainCamera.enabled = false;
        gameOverCamera.enabled = true;
    }

	// Update is called once per frame
	void Update () {

	}
}
