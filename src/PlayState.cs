/*
 * Starts a run: unpauses, places and resets the player, shows the in-game panel, starts music and
 * spawning, then resets the score and starts the per-second tick.
 */
using UnityEngine;

public class PlayState : GameStates
{
    public override void OnActivate()
    {
        Mangers.Ads.CargarInterstitialAdmob();
        // Unpausing must come before the score coroutine starts, since its loop ends as soon as
        // gameIsPaused is true.
        Mangers.Game.gameIsPaused = false;
        Mangers.Game.player.transform.position = new Vector3(0, Constants.PLAYER_Y_POSITION, 0);
        Mangers.Game.player.SetActive(true);
        Mangers.Game.player.GetComponent<PlayerController>().ResetBools();
        Mangers.UI.inGame.gameObject.SetActive(true);
        Mangers.Sound.PlayGameMusic();
        Mangers.Enemy.StartSpawn();
        Mangers.Score.ResetScore();
        StartCoroutine(Mangers.Score.AddTimeOnGame());
    }

    public override void OnDesactivate()
    {
        StopCoroutine(Mangers.Score.AddTimeOnGame());
        Mangers.UI.inGame.coinsInGame.SetText("0");
        Mangers.Game.player.SetActive(false);
        Mangers.UI.inGame.gameObject.SetActive(false);
    }
}
