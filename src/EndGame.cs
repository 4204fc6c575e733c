/*
 * Ends a run: it records the best score, clears Defender-tagged objects, posts and saves results,
 * shows the end panel, stops spawning and plays the fail sound.
 */
using UnityEngine;

public class EndGame : GameStates
{
    GameObject[] enemys;
    public override void OnActivate()
    {
        Mangers.Score.CheckBestScore();
        Mangers.Ads.CheckAds();
        enemys = GameObject.FindGameObjectsWithTag("Defender");
        for (int i = 0; i < enemys.Length; i++)
        {
            Destroy(enemys[i]);
        }
        Mangers.Leaderboard.PostScore();
        Mangers.Game.SaveStatics();
        Mangers.Game.ResetDefaultValues();
        Mangers.UI.endGame.gameObject.SetActive(true);
        Mangers.Enemy.StopSpawn();
        Mangers.Sound.PlayFail();
    }

    public override void OnDesactivate()
    {
        // The score is reset only on leaving, because the end panel reads Mangers.Score.Score
        // while it is shown.
        Mangers.Score.ResetScore();
        Mangers.UI.endGame.gameObject.SetActive(false);
    }
}
