/*
 * Offers a lazily found single instance: the cached one if present, else one already in the scene,
 * else a new GameObject named InputControls carrying the component.
 */
using UnityEngine;

internal sealed class InputControls : MonoBehaviour
{
    private static InputControls instance;

    internal static InputControls Instance
    {
        get
        {
            // Unity's null comparison treats a destroyed component as null, so a destroyed
            // instance gets replaced.
            if (instance != null)
            {
                return instance;
            }

            instance = FindObjectOfType(typeof(InputControls)) as InputControls;

            if (instance != null)
            {
                return instance;
            }

            GameObject inputControlsGo = new GameObject("InputControls");
            instance = inputControlsGo.AddComponent<InputControls>();
            return instance;
        }
    }

    private void Awake()
    {
        Initialize();
    }

    private void Update()
    {

    }

    private void Initialize()
    {

    }

}
