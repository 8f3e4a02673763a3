/*
 * Activates the Play Games platform once this object starts, keeps the object across scene loads
 * and signs the player in if needed. It reports scores to, and shows, the leaderboard named by
 * LeaderboardId. GameStateManager sends scores here at game over, and ButtonEvents opens the
 * leaderboard UI.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

internal sealed class GPGSManager : MonoBehaviour
{
    private static GPGSManager instance;

    [SerializeField]
    private string leaderboardId = "YOUR_LEADERBOARD_ID";

    // Instance for static use
    internal static GPGSManager Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }

            instance = FindObjectOfType(typeof(GPGSManager)) as GPGSManager;
            if (instance != null)
            {
                return instance;
            }

            GameObject go = new GameObject("GPGSManager");
            instance = go.AddComponent<GPGSManager>();

            return instance;
        }
    }

    internal string LeaderboardId
    {
        get { return leaderboardId; }
        set { leaderboardId = value; }
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        Activate();
    }

    void Activate()
    {
        // Activation routes the generic Social calls to Play Games, so it has to come before
        // Authenticate and ReportScore.
        PlayGamesPlatform.Activate();
        if (!Social.localUser.authenticated)
        {
            // The sign-in result is ignored. If sign-in fails, later score reports are skipped by
            // the authenticated check.
            Social.localUser.Authenticate((bool success) =>
            {

            });
        }
    }

    internal void SendLeaderboard(int score)
    {
        // If the player is not signed in, the score is not reported and is not queued for later.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, LeaderboardId, (bool success) =>
            {

            });
        }
    }

    internal void ShowLeaderboard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(LeaderboardId);
    }
}
