/*
 * Holds the current run's score, which changes only through reset, goal bonuses and a
 * once-per-second tick, and each change updates the in-game counter text. It also saves best and
 * total scores through SaveLoadManager.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{

    int score;

    public int Score
    {
        get
        {
            return score;
        }
    }

    public void CheckBestScore()
    {
        if (string.IsNullOrEmpty(Mangers.SaveLoad.playerData.BestScore.ToString()))
        {
            Mangers.SaveLoad.playerData.BestScore = Score;
            Mangers.SaveLoad.Save();
        }
        else
        {
            // Equal scores also count, so a tie rewrites the same best and saves again.
            if (Score >= Mangers.SaveLoad.playerData.BestScore)
            {
                Mangers.SaveLoad.playerData.BestScore = Score;
                Mangers.SaveLoad.Save();
            }
        }
    }

    public void ResetScore() 
    {
        score = 0;
        // Resetting clears the counter text to empty rather than 0.
        Mangers.UI.inGame.coinsInGame.SetText(string.Empty);
    }

    public void AddExtraScore(int _score) 
    {
        score = score + _score;
        Mangers.UI.inGame.coinsInGame.SetText(score.ToString());
    }

    public IEnumerator AddTimeOnGame() 
    {
        // Adds one point immediately and one after each second. The pause flag is checked only
        // after each wait, so 3.5 unpaused seconds give 4 points.
        while (Mangers.Game.gameIsPaused == false)
        {
            score++;
            Mangers.UI.inGame.coinsInGame.SetText(score.ToString());
            yield return new WaitForSeconds(1);
        }
    }

    public void SaveScore() 
    {
        Mangers.SaveLoad.playerData.TotalScore += Mangers.Score.Score;
        Mangers.SaveLoad.Save();
    }
}
