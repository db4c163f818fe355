/*
 * Signs the local user in on Start, then reports scores to the best_score leaderboard and opens
 * the leaderboard view through Unity's Social API. The success flags are only logged.
 */
using UnityEngine;

public class GooglePlayServiceManager : MonoBehaviour
{
    public static GooglePlayServiceManager instance;
    public string leaderBoardId = "best_score";

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Social.localUser.Authenticate(success => Debug.Log("Signed in: " + success));
    }

    public void UpdateScore(int score)
    {
        Social.ReportScore(score, leaderBoardId, success => Debug.Log("Score reported: " + success));
    }

    public void ShowLeadersBoard()
    {
        Social.ShowLeaderboardUI();
    }
}
