/*
 * Runs a tutorial overlay that the player completes after three finger-prompt and success cycles.
 * OpenFinger shows and animates the finger. OpenSuccess hides the finger, shows the success object
 * and counts the cycle. After three cycles it hides the overlay and sets IsTutorialPlayed, which
 * stops further fingers. These values are per instance, so at Awake IsTutorialPlayed is still
 * false and a newly loaded instance opens the tutorial.
 */
using UnityEngine;

internal sealed class Tutorial : MonoBehaviour {
	private static Tutorial instance;
    
    [SerializeField]
	GameObject tutorialGo;

    [SerializeField]
    GameObject successGo;

    [SerializeField]
    GameObject fingerGo;

    [SerializeField]
    Animator fingerAnim;

	//Properties
	internal static Tutorial Instance
	{
		
		get
		{
			if(instance != null)
			{
				return instance;
			}
			
			instance = FindObjectOfType(typeof (Tutorial)) as Tutorial;
			if(instance != null)
			{
				return instance;
			}
			
			GameObject go = new GameObject("Tutorial");
			instance = go.AddComponent<Tutorial>();
			
			return instance;
		}
	}

    internal GameObject TutorialGo
    {
        get { return tutorialGo; }
        set { tutorialGo = value; }
    }

    internal GameObject SuccessGo
    {
        get { return successGo; }
        set { successGo = value; }
    }

    internal GameObject FingerGo
    {
        get { return fingerGo; }
        set { fingerGo = value; }
    }
    
    internal Animator FingerAnim
    {
        get { return fingerAnim; }
        set { fingerAnim = value; }
    }

    internal bool IsTutorialPlayed
    {
        get;
        set;
    }

    internal int OpenedFingerCount
    {
        get;
        set;
    }

	//Methods
	void Awake()
	{
		Initialize();
	}
	
	void Initialize()
	{
        if (IsTutorialPlayed)
        {
            CloseTutorial();
        }
        else
        {
            OpenTutorial();
        }
	}

    internal void OpenTutorial()
    {
        TutorialGo.SetActive(true);
        SuccessGo.SetActive(false);
        FingerGo.SetActive(false);
    }

    internal void CloseTutorial()
    {
        TutorialGo.SetActive(false);
    } 
    
    internal void OpenSuccess()
    {
        // A cycle counts only while the finger is visible, so repeated calls without an OpenFinger
        // in between are counted once.
        if (FingerGo.activeInHierarchy)
        {
            FingerGo.SetActive(false);
            SuccessGo.SetActive(true);
            OpenedFingerCount++;

            // For example, the third success takes the count to 3, hides the overlay and ends the
            // tutorial.
            if (OpenedFingerCount >= 3) 
            {
                TutorialGo.SetActive(false);
                IsTutorialPlayed = true;
            }
        }
    }

    internal void OpenFinger()
    {
        // Once the tutorial is played, no more finger prompts appear.
        if (!IsTutorialPlayed)
        {
            // If the finger is already shown, the animation is not restarted.
            if (!FingerGo.activeInHierarchy)
            {
                FingerGo.SetActive(true);
                // The Animator controller must contain a state named "animFinger".
                FingerAnim.Play("animFinger");
                SuccessGo.SetActive(false);
            }
        }
    }
}
