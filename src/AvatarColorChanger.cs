using UnityEngine;

/// <summary>
/// On the object named "Ship". Each tap switches the ship between "Green" and "Blue" and shows the
/// matching shield; the yellow shield stands for "Green".
/// </summary>
public class AvatarColorChanger : MonoBehaviour {

    public static string initialPandaColor;

    public string currentPandaColor;

    public SpriteRenderer blueShieldRend;
    public SpriteRenderer yellowShieldRend;

    void Start () {
        currentPandaColor = initialPandaColor;
        ShowShield();
    }

    void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            if (currentPandaColor == "Green")
            {
                currentPandaColor = "Blue";
                SoundManager.Instance.PlayBlueShieldSound();
            }
            else
            {
                currentPandaColor = "Green";
                SoundManager.Instance.PlayYellowShieldSound();
            }
            ShowShield();
        }
    }

    void ShowShield()
    {
        blueShieldRend.enabled = currentPandaColor == "Blue";
        yellowShieldRend.enabled = currentPandaColor == "Green";
    }
}
