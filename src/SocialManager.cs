using UnityEngine;

/// <summary>
/// Achievements and the hunter leaderboard through the platform's Social API. Reports made while
/// the player is not signed in simply fail.
/// </summary>
public class SocialManager : MonoBehaviour
{
    public static SocialManager Instance;

    public string leaderboardHunterId = "LEADERBOARD_ID_HUNTER";

    /// <summary>
    /// Only the first instance registers and is kept across scene loads; later ones stay inert.
    /// </summary>
    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
            DontDestroyOnLoad(transform.root.gameObject);
        }
        else
        {
            return;
        }
    }

    public void unlockAchivment(string achivmentId)
    {
        Social.ReportProgress(achivmentId, 100, reportDone);
    }

    /// <summary>
    /// Posts the hunter score (monsters killed) that PlayFabManager keeps.
    /// </summary>
    public void PostToLeaderboardHunter()
    {
        if (!PlayFabManager.Instance)
        {
            return;
        }
        Social.ReportScore(PlayFabManager.Instance.hunterScore, leaderboardHunterId, reportDone);
    }

    private void reportDone(bool success)
    {
        Debug.Log("SocialManager->report " + success);
    }
}
