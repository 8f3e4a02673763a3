/*
 * Holds an inspector-set sprite renderer reference and has no behaviour.
 */
using UnityEngine;

public class GreenObsScript : MonoBehaviour {

    public SpriteRenderer greenObsSpriteRend;
    
	void Start () {

	}
	
	void Update () {

	}
}
