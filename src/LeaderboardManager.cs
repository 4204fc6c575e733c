using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Posts scores to the web leaderboard and fills the leaderboard screen with its best scores.
/// </summary>
public class LeaderboardManager : MonoBehaviour
{
    /// <summary>
    /// Sends this run's score under the player's country, signed with the MD5 hex of name + score
    /// + MASTER so the server can tell it came from the game.
    /// </summary>
    public void PostScore()
    {
        string name = Mangers.SaveLoad.playerData.Country;
        string score = Mangers.Score.Score.ToString();
        string hash = Md5(name + score + Constants.MASTER);
        new WWW(Constants.ADDSCORE_URL + "name=" + WWW.EscapeURL(name) + "&score=" + score + "&hash=" + hash);
    }

    public void GetScores()
    {
        StartCoroutine(LoadScores());
    }

    private IEnumerator LoadScores()
    {
        Mangers.UI.leaderboard.scores.SetText("Loading...");
        WWW get = new WWW(Constants.GETSCORE_URL);
        yield return get;
        if (get.error != null)
        {
            Mangers.UI.leaderboard.scores.SetText("Could not reach the leaderboard: " + get.error);
        }
        else
        {
            Mangers.UI.leaderboard.scores.SetText(get.text);
        }
    }

    private static string Md5(string text)
    {
        byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
        StringBuilder hex = new StringBuilder();
        foreach (byte b in hash)
        {
            hex.Append(b.ToString("x2"));
        }
        return hex.ToString();
    }
}
