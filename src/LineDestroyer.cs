using UnityEngine;

public class LineDestroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

    void OnBecameInvisible()
    {
        // Runs once no camera renders the object. In the editor, the scene view camera counts too.
        Destroy(gameObject);
    }
	// Update is called once per frame
	void Update () {

	}
}
