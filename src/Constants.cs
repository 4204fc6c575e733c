/*
 * Holds the game's tuning values, screen positions, store links and leaderboard endpoints as
 * public static fields; none is const or readonly, so any code can read or overwrite them at
 * runtime.
 */
using UnityEngine;

// General constants for the entire game
public static  class Constants
{

    /// <summary>
    /// Has no initializer, so it starts at 0 until some code assigns it.
    /// </summary>
    public static float CENTER_LINE;

    // Positions of the player controller
    public static float PLAYER_Y_POSITION = -7.0f;
    public static float LEFT_LINE = -3.2f;
    public static float RIGHT_LINE = 3.2f;
    
    public static float POSITION_Y_DEFENDER_SPAWN = 3.4f;
    // Dificulty settings    
    public static float START_DIFICULTY = 1.3f;
    public static float SUB_DIFICULTY = 0.00014f;
    public static float MAX_DIFICULTY = 0.6f;
    public static float SPEED_DEFENDER_1 = 1.2f;
    public static float SPEED_DEFENDER_2 = 1.4f;
    public static float SPEED_DEFENDER_3 = 1.6f;
    public static float SPEED_DEFENDER_4 = 1.8f;
    public static int GOAL_POINTS = 3; // Pointhunt mode

    // Urls for the stores
    public static string IOS_STORE_URL = "";
    public static string ANDROID_STORE_URL = "https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID";
    public static string DEVELOPER_URL = "https://developer.example";

    // Leaderboard
    public static string MASTER = "YOUR_LEADERBOARD_SECRET";
    /// <summary>
    /// Both endpoints end in '?', so query parameters are meant to be appended directly after them.
    /// </summary>
    public static string ADDSCORE_URL = "leaderboard.example/addscore.php?";
    public static string GETSCORE_URL = "leaderboard.example/display.php?";


}
