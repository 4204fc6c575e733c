/*
 * Player record that SaveLoadManager writes and reads with BinaryFormatter, which stores the
 * private fields by name. Renaming or retyping a field therefore changes which saved files can be
 * read back.
 */
using System;

[Serializable]
public class PlayerData
{
    private string country;
    private string soccerTeam;
    private int bestScore;
    private int totalScore;
    private int numberOfGames;
    private int totalGoals;
    private int consecutiveDays;

    public PlayerData()
    {
        // soccerTeam is left null, and consecutiveDays starts at 1 rather than 0.
        country = string.Empty;
        bestScore = 0;
        totalScore = 0;
        numberOfGames = 0;
        totalGoals = 0;
        consecutiveDays = 1;
    }
    public string Country { get { return country; } set { country = value; } }
    public int BestScore { get { return bestScore; } set { bestScore = value; } }
    public int TotalScore { get { return totalScore; } set { totalScore = value; } }
    public int NumberOfGames { get { return numberOfGames; } set { numberOfGames = value; } }
    public int TotalGoals { get { return totalGoals; } set { totalGoals = value; } }
    public int ConsecutiveDays { get { return consecutiveDays; } set { consecutiveDays = value; } }
    public string SoccerTeam { get { return soccerTeam; } set { soccerTeam = value; } }
}
