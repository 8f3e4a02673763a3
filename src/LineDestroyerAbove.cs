/*
 * Declares a component whose Start and Update methods are empty.
 */
using UnityEngine;

public class LineDestroyerAbove : MonoBehaviour {

	void Start () {

	}

	
	void Update () {

	}
}
