/*
 * Wraps Google Play Games: Awake activates it as the Social platform, and the methods sign the
 * user in, show the leaderboard or report a score, ignoring each callback's result.
 */
using UnityEngine;
using GooglePlayGames;

public class SocialManager : MonoBehaviour
{
    string userName;
    string userID;

    void Awake() 
    {
        PlayGamesPlatform.Activate();
    }

    public void InitGooglePlayGames()
    {
        Social.localUser.Authenticate((bool success) =>
        {});
    }

    public void ShowRankingGoogle()
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
        }
        else
        {
            // When not signed in, this only starts sign-in; the leaderboard appears only on a
            // later call.
            Social.localUser.Authenticate((bool success) =>
            {});
        }

    }

    public void StoreScorePlayer(int _score) 
    { 
        // Scores reported while not signed in are dropped.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(_score, "YOUR_LEADERBOARD_ID", (bool success) =>
            {});
        }
    }
}
