/*
 * Moves the ship upward while the game state is Start, using a speed held in static fields that
 * other code reads and changes; Start resets the speed to initialVelocity.
 */
using UnityEngine;

public class CharacterMover : MonoBehaviour {

	public static float initialVelocity;

    [Tooltip("Don't change this value, it just shows the current velocity. Attributes must be changed in the XML file")]
	public static float velocity;
	public static float acceleration;
	public static float maxVelocity;

    GameStateManager gameStateMng;

    void Start ()
    {
        gameStateMng = FindObjectOfType<GameStateManager>();
        velocity = initialVelocity;
    }
	
	void Update () {
        if (gameStateMng.GameState != GameStates.Start) return;
        transform.position += new Vector3(0, velocity * 5 * Time.smoothDeltaTime, 0);
        // Speed grows by one acceleration step per frame until it reaches maxVelocity, so the last
        // step may pass it: 9.8 plus 0.5 gives 10.3 when the limit is 10.
        if (velocity < maxVelocity)
        {
            velocity = velocity + acceleration;
        }

	}
	public static void IncreaseVelocity(){
		if (velocity < maxVelocity) {
			velocity = velocity + acceleration;
		}
	}
}
