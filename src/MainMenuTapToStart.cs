/*
 * Declares a component with empty Start and Update methods and no fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuTapToStart : MonoBehaviour {

	void Start () {

	}
	
	void Update () {

	}
}
