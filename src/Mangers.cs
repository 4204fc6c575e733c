/*
 * Static access point to the game's managers, which sit as required components on this one
 * GameObject. Awake caches each component into a static field, and the read-only properties return
 * those fields, so any script can reach, for example, Mangers.Score or Mangers.Game without a
 * reference. Until this Awake runs, every property returns null. The object is kept across scene
 * loads, so the cached references stay valid when scenes change.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add each listed manager alongside this script, so GetComponent in
/// Awake finds them.
/// </summary>
[RequireComponent(typeof(SoundManager))]
[RequireComponent(typeof(GameManager))]
[RequireComponent(typeof(EnemyManager))]
[RequireComponent(typeof(UIManager))]
[RequireComponent(typeof(AdsManager))]
[RequireComponent(typeof(ScoreManager))]
[RequireComponent(typeof(LeaderboardManager))]
[RequireComponent(typeof(SaveLoadManager))]
[RequireComponent(typeof(DailyReawardManager))]
[RequireComponent(typeof(SocialManager))]
public class Mangers : MonoBehaviour
{
    private static GameManager _gameManager;
    private static SoundManager _soundManager;
    private static EnemyManager _enemyManager;
    private static AdsManager _adsManager;
    private static UIManager _UIManager;
    private static ScoreManager _scoreManager;
    private static LeaderboardManager _leaderboardManager;
    private static SaveLoadManager _saveloadManager;
    private static DailyReawardManager _dailyRewardManager;
    private static SocialManager _socialManager;

    public static GameManager Game
    {
        get { return _gameManager; }
    }

    public static SoundManager Sound
    {
        get { return _soundManager; }
    }

    public static EnemyManager Enemy
    {
        get { return _enemyManager; }
    }

    public static AdsManager Ads
    {
        get { return _adsManager; }
    }

    public static UIManager UI
    {
        get { return _UIManager; }
    }

    public static ScoreManager Score
    {
        get { return _scoreManager; }
    }

    public static LeaderboardManager Leaderboard
    {
        get { return _leaderboardManager; }
    }

    public static SaveLoadManager SaveLoad
    {
        get { return _saveloadManager; }
    }

    public static DailyReawardManager DailyReward
    {
        get { return _dailyRewardManager; }
    }

    public static SocialManager Social
    {
        get { return _socialManager; }
    }

    void Awake()
    {
        // The social manager is cached first because the next line calls it through the Social
        // property, which reads this field.
        _socialManager = GetComponent<SocialManager>();
        Social.InitGooglePlayGames();
        _dailyRewardManager = GetComponent<DailyReawardManager>();
        _saveloadManager = GetComponent<SaveLoadManager>();
        _leaderboardManager = GetComponent<LeaderboardManager>();
        _scoreManager = GetComponent<ScoreManager>();
        _gameManager = GetComponent<GameManager>();
        _soundManager = GetComponent<SoundManager>();
        _enemyManager = GetComponent<EnemyManager>();
        _adsManager = GetComponent<AdsManager>();
        _UIManager = GetComponent<UIManager>();

        // A second instance's Awake would overwrite every static field with its own components.
        DontDestroyOnLoad(gameObject);
    }
}
