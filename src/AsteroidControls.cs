/*
 * Watches one band of obstacles and judges the ship against it each frame while the game state is
 * Start. Every 0.2 seconds of real time it checks whether the band has dropped below the camera;
 * if so, it asks the generator for a new band, removes itself from the generator's list and
 * destroys itself. Between the band's two lines the ship's color decides the outcome: a mismatch
 * ends the game, and a match near the top line scores once.
 */
using UnityEngine;

public class AsteroidControls : MonoBehaviour {

    float passedTime;
    ObsGeneratorV3 obsGenerator;
    Transform ship;
    AvatarColorChanger shipController;
    GameStateManager gameStateMan;
    ScoreManager scoreMan;
    Tutorial tutorialMan;

    internal Transform bottomLine;
    internal Transform aboveLine;
    /// <summary>
    /// Band color set by the generator, compared as a string with the ship's current color.
    /// </summary>
    internal string color;

    /// <summary>
    /// Set after a game over or a score; later frames then skip every ship check.
    /// </summary>
    public bool isTriggered;
    bool isScored;

    void OnEnable() {
        obsGenerator = FindObjectOfType<ObsGeneratorV3>();
        ship = GameObject.Find("Ship").transform;
        shipController = ship.GetComponent<AvatarColorChanger>();
        gameStateMan = FindObjectOfType<GameStateManager>();
        scoreMan = FindObjectOfType<ScoreManager>();
        tutorialMan = FindObjectOfType<Tutorial>();
    }

    void Start () {
        passedTime = Time.realtimeSinceStartup;
    }
    
    void Update () {
        if (gameStateMan.GameState != GameStates.Start) return;

        if (IsUpdateTime())
        {
            passedTime = Time.realtimeSinceStartup;

            if (IsOutOfCamera())
            {
                // The new band is requested before this one is destroyed, so a band is added for
                // each one removed.
                obsGenerator.GenerateInitialObstacles();
                obsGenerator.Obstacles.Remove(gameObject);
                Destroy(gameObject);
            }
        }

        if (isTriggered)
        {
            return;
        }
            

        // Before the tutorial has been played, a matching ship whose y lies between 5 below the
        // bottom line and 40 above the top line calls OpenSuccess on every such frame until the
        // band is triggered.
        if (!tutorialMan.IsTutorialPlayed)
        {
            if (ship.position.y + 5 > bottomLine.position.y)
            {
                if (ship.position.y - 40 < aboveLine.position.y && color == shipController.currentPandaColor)
                {
                    tutorialMan.OpenSuccess();
                }
            }
        }

        // With the bottom line at 100 and the top line at 120, the ship is inside this window when
        // its y is between 115 and 155.
        if (ship.position.y - 15 > bottomLine.position.y) // is passing the bottom line
        {
            if (ship.position.y - 35 < aboveLine.position.y)// is not passing the top line
            {

                if (color != shipController.currentPandaColor)
                {
                    SetObstacleType();
                    gameStateMan.GameOver();
                    isTriggered = true;
                }
                else if (!isScored)
                {
                    // Scores only at the top of the window: with the top line at 120 this needs a
                    // ship y above 153, so, together with the check above, between 153 and 155.
                    if (aboveLine.position.y - (ship.position.y - 34) < 1f)
                    {
                        tutorialMan.OpenFinger();
                        scoreMan.AddScore();
                        isScored = true;
                        isTriggered = true;
                    }
                }

            }
        }
    }

    void SetObstacleType()
    {
        gameStateMan.ObstacleType = shipController.currentPandaColor.Contains("Blue") ? "B" : "Y";
    }

    bool IsUpdateTime()
    {
        return passedTime + 0.2f < Time.realtimeSinceStartup;
    }

    bool IsOutOfCamera()
    {
        // The group sits at its top line's position, so the band counts as gone once that line is
        // more than 3 units under the camera's bottom edge; with camera y 100 and size 50, that
        // means a top line below 47.
        return transform.localPosition.y + 3 < Camera.main.transform.position.y - Camera.main.orthographicSize;
    }
}
