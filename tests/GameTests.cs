/*
 * Drives the whole game through scripted commands: each test builds the game with Host.BuildGame,
 * advances the shared World clock with World.Step or "wait" commands, and sends text commands such
 * as "press X" or "tap left" to Host.Execute. It then checks which named objects are active and
 * what their labels read. World, Mangers and Host are static, so the assembly attribute below runs
 * tests one at a time. Calling Start again inside a test rebuilds the game over the same data
 * directory, which is how tests check that profile, preferences and scores persist. Effects
 * printed to the console by store, share, ad and Google Play calls are captured and searched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using TMPro;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // xUnit creates a new instance for each test, so every test gets its own random directory
        // and never sees profile files saved by another test.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "files");
        // Tests run signed out of Google Play unless they set this variable themselves, as the
        // Google Play test does.
        Environment.SetEnvironmentVariable("PLAY_GAMES_USER", null);
    }

    static void Start(bool online = true)
    {
        Host.BuildGame(online);
        // One frame is stepped so the freshly built scene has run once before any command or
        // assertion.
        World.Step(Host.FRAME);
    }

    static void Do(params string[] commands)
    {
        // A false result from Host.Execute fails the test, with the command text as the failure
        // message.
        foreach (var command in commands) Assert.True(Host.Execute(command), command);
    }

    static void ToMenu()
    {
        Start();
        // The first-launch path: leave the tutorial, pick Spain, confirm, and claim the day-one
        // reward, ending on the main menu.
        Do("press Next", "press Spain", "press Yes", "press Claim");
    }

    /// <summary>
    /// Only objects that are both named so and active in the hierarchy count as shown.
    /// </summary>
    static bool Shown(string name) => World.objects.Any(o => o.name == name && o.activeInHierarchy);
    /// <summary>
    /// First throws when no active object has the name, so reading a hidden label fails the test.
    /// </summary>
    static string Text(string name) => World.objects.First(o => o.name == name && o.activeInHierarchy).GetComponent<TextMeshProUGUI>().text;

    static GameObject Put(GameObject prefab, float x, float y)
    {
        var go = UnityEngine.Object.Instantiate(prefab);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // A defender just above the ball ends the run; the end screen has finished counting after the wait.
    static int EndRun()
    {
        // The defender is placed at the ball's x, so it is in the ball's lane.
        Put(Mangers.Enemy.defenderPrefab, Mangers.Game.player.transform.position.x, -5.5f);
        Do("wait 2");
        Assert.True(Shown("End"));
        return Mangers.Score.Score;
    }

    static string Output(Action action)
    {
        var writer = new StringWriter();
        var console = Console.Out;
        Console.SetOut(writer);
        // The finally block restores the console even when the action throws, so later output is
        // not swallowed by this writer.
        try { action(); } finally { Console.SetOut(console); }
        return writer.ToString();
    }

    [Fact]
    public void FirstLaunchChoosesACountryAndASavedOneGoesToTheDailyReward()
    {
        Start();
        Assert.True(Shown("Tutorial"));
        Do("press Next", "press Spain");
        Assert.True(Shown("Are you sure?"));
        // Answering No closes the confirmation and leaves the flag list open for another choice.
        Do("press No");
        Assert.True(Shown("Flags"));
        Assert.False(Shown("Are you sure?"));
        Do("press Spain", "press Yes");
        Assert.False(Shown("Flags"));
        Assert.Equal("1", Text("Consecutive days"));
        Do("press Claim");
        Assert.Equal(new[] { "Spain", "0", "0" }, new[] { Text("Country"), Text("Total score"), Text("Best score") });
        Assert.Equal("Sprites/Flags/Spain", Mangers.UI.menu.wavyFlag.texture.name);

        // This rebuild reuses the same data directory, so the saved country skips the tutorial and
        // goes straight to the daily reward.
        Start();
        Assert.True(Shown("Daily reward"));
        Assert.False(Shown("Tutorial"));
    }

    [Fact]
    public void OfflineStartOffersOnlyToQuit()
    {
        Start(online: false);
        Assert.True(Shown("No connection"));
        Assert.False(Shown("Tutorial"));
        Do("press OK");
        Assert.True(World.quit);
    }

    [Fact]
    public void DailyRewardCountsConsecutiveDays()
    {
        ToMenu();
        // Today as a whole day count since DateTime's epoch, the same unit stored under
        // lastRewardDay.
        int today = (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay);
        // The cases are: last reward yesterday shows 2, last reward today still shows 2, and a
        // three-day gap resets the count to 1.
        foreach (var (lastDay, days) in new[] { (today - 1, "2"), (today, "2"), (today - 3, "1") })
        {
            PlayerPrefs.SetInt("lastRewardDay", lastDay);
            // The preference is saved before the rebuild so the new game reads this day.
            PlayerPrefs.Save();
            Start();
            Assert.Equal(days, Text("Consecutive days"));
        }
    }

    [Fact]
    public void MenuPanelsToggleAndSoundOffIsKeptAcrossStarts()
    {
        ToMenu();
        Do("press More");
        Assert.True(Shown("More options"));
        // Opening Config replaces the More panel, and pressing Config again closes it.
        Do("press Config");
        Assert.True(Shown("Config options"));
        Assert.False(Shown("More options"));
        Do("press Config");
        Assert.False(Shown("Config options"));

        Do("press Config", "press Sound");
        Start();
        // The rebuild shows the daily reward again, and Claim returns to the menu where the
        // restored mute state is checked.
        Do("press Claim");
        Assert.True(Mangers.Sound.source.mute);
        Assert.Equal("Sprites/UI/musicaoff18", Mangers.UI.menu.soundImageButton.sprite.name);
        Do("press Config", "press Sound");
        Assert.False(Mangers.Sound.source.mute);
        Assert.Equal("Sprites/UI/musicaon18", Mangers.UI.menu.soundImageButton.sprite.name);

        Do("press Exit");
        Assert.True(World.quit);
    }

    [Fact]
    public void MoreGamesOpensTheStoreAndShareSharesAScreenshot()
    {
        ToMenu();
        Do("press More");
        string screenshot = Path.Combine(Application.persistentDataPath, "screenshot.png");
        // Both presses print their effects, the store link and the screenshot path, and the More
        // panel stays open afterwards.
        string printed = Output(() => Do("press More games", "press Share"));
        Assert.Contains(Constants.ANDROID_STORE_URL, printed);
        Assert.Contains(screenshot, printed);
        Assert.True(File.Exists(screenshot));
        Assert.True(Shown("More options"));
    }

    [Fact]
    public void TapsMoveTheBallBetweenLanesAndTheScoreCountsSeconds()
    {
        ToMenu();
        Do("press Play");
        var ball = Mangers.Game.player.transform;
        // The tap right comes during the jump and is ignored.
        Do("tap left", "tap right", "wait 0.5");
        // The precision of 3 decimals allows for the lane move ending slightly off the exact lane
        // value.
        Assert.Equal(Constants.LEFT_LINE, ball.position.x, 3);
        Do("tap left", "wait 0.5");
        Assert.Equal(Constants.CENTER_LINE, ball.position.x, 3);
        Do("tap right", "wait 0.5");
        Assert.Equal(Constants.RIGHT_LINE, ball.position.x, 3);
        Do("tap right", "wait 0.5");
        Assert.Equal(Constants.CENTER_LINE, ball.position.x, 3);
        // A fresh run starts at a score of 1, as the replay test shows, and gains one point per
        // second, so the 2 seconds waited here read 3.
        Assert.Equal("3", Text("Score"));
    }

    [Fact]
    public void DefenderSpeedFollowsTheScoreBand()
    {
        ToMenu();
        Do("press Play");
        foreach (var (score, factor) in new[] { (50, Constants.SPEED_DEFENDER_1), (150, Constants.SPEED_DEFENDER_2), (250, Constants.SPEED_DEFENDER_3), (350, Constants.SPEED_DEFENDER_4) })
        {
            // Adding the difference sets the score exactly to the band value, for example from 73
            // up to 150.
            Mangers.Score.AddExtraScore(score - Mangers.Score.Score);
            var defender = Put(Mangers.Enemy.defenderPrefab, 0, 0);
            World.Step(Host.FRAME);
            // The defender starts at y 0, so after one frame it sits at -1.6 times the band's
            // speed factor times the frame time.
            Assert.Equal(-1.6f * factor * Host.FRAME, defender.transform.position.y, 4);
        }
    }

    [Fact]
    public void EnemiesSpawnInEveryLaneFasterUntilStopped()
    {
        ToMenu();
        Do("press Play");
        // With the ball inactive, the 90-second loop checks spawning and difficulty on their own.
        Mangers.Game.player.SetActive(false);
        var enemy = Mangers.Enemy;
        float[] lines = { Constants.LEFT_LINE, Constants.CENTER_LINE, Constants.RIGHT_LINE };
        var lanes = new HashSet<int>();
        for (int second = 0; second < 90; second++)
        {
            float before = enemy.dificulty;
            Do("wait 1");
            // The difficulty value must fall every second until it reaches MAX_DIFICULTY, where it
            // stays.
            Assert.True(enemy.dificulty < before || enemy.dificulty == Constants.MAX_DIFICULTY);
            foreach (var d in World.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Defender>()).Where(d => d != null))
            {
                // Each active defender sits exactly on the lane x picked by its carril index,
                // where 0 is left and 2 is right.
                Assert.Equal(lines[d.carril], d.transform.position.x);
                lanes.Add(d.carril);
            }
        }
        Assert.Equal(3, lanes.Count);
        Assert.Equal(Constants.MAX_DIFICULTY, enemy.dificulty);

        enemy.StopSpawn();
        // StopSpawn resets difficulty to its starting value, and within 10 seconds no active
        // defender remains.
        Assert.Equal(Constants.START_DIFICULTY, enemy.dificulty);
        Do("wait 10");
        Assert.DoesNotContain(World.objects, o => o.activeInHierarchy && o.GetComponent<Defender>() != null);
    }

    [Fact]
    public void ADefenderEndsTheRunSavesItAndReplayStartsAgain()
    {
        ToMenu();
        Do("press Play", "wait 1");
        int first = EndRun();
        Assert.True(Mangers.Game.gameIsPaused);
        Assert.Equal(first.ToString(), Text("Score"));
        Assert.Equal(first.ToString(), Text("Best"));
        // The first run beats the starting best of 0, so the record badge shows.
        Assert.True(Shown("New record"));

        Do("press Replay");
        Assert.True(Shown("InGame"));
        // Replay starts the new run at a score of 1.
        Assert.Equal(1, Mangers.Score.Score);
        int second = EndRun();
        Do("press Menu");
        Assert.Equal((first + second).ToString(), Text("Total score"));
        // The record badge's punch stops with the end screen.
        var badge = Mangers.UI.endGame.recordGO.transform;
        Do("wait 0.3");
        Assert.Equal(Vector3.one, badge.localScale);

        Start();
        var data = Mangers.SaveLoad.playerData;
        // After a rebuild, the saved profile holds 2 games, the sum of both scores, the larger one
        // as best, and no goals.
        Assert.Equal((2, first + second, Math.Max(first, second), 0), (data.NumberOfGames, data.TotalScore, data.BestScore, data.TotalGoals));
    }

    [Fact]
    public void AGoalInTheBallsLaneScoresAndPlaysItsParticles()
    {
        ToMenu();
        Do("press Play", "tap left", "wait 0.5");
        int before = Mangers.Score.Score;
        var goal = Put(Mangers.Enemy.goalPrefab, Constants.LEFT_LINE, -5.9f);
        // Lane index 0 matches the left lane the ball moved to, so the goal counts as being in the
        // ball's lane.
        goal.GetComponent<Defender>().carril = 0;
        Do("wait 0.2");
        Assert.Equal(before + Constants.GOAL_POINTS, Mangers.Score.Score);
        Assert.Equal(1, Mangers.Game.goals);
        Assert.True(Mangers.Game.leftParticles.isPlaying);
        Assert.False(Mangers.Game.rightParticles.isPlaying);
        Assert.True(Shown("GOAL!"));
        // After 2 seconds in all, the goal object is destroyed and the GOAL! banner is hidden.
        Do("wait 1.8");
        Assert.DoesNotContain(goal, World.objects);
        Assert.False(Shown("GOAL!"));
    }

    [Fact]
    public void TheWebLeaderboardListsPostedScoresBestFirst()
    {
        ToMenu();
        Do("press Play", "wait 1");
        int first = EndRun();
        // The extra 3 seconds make the second run score higher, so it must be listed above the
        // first.
        Do("press Replay", "wait 3");
        int second = EndRun();
        Do("press Menu", "press Leaderboard");
        // Each leaderboard line is the country and the score separated by a tab, and empty lines
        // are dropped.
        Assert.Equal(new[] { "Spain\t" + second, "Spain\t" + first }, Text("Scores").Split('\n', StringSplitOptions.RemoveEmptyEntries));
        Do("press Back");
        Assert.True(Shown("Menu"));

        // With the server stopped, the next fetch fails and the scores label shows an error
        // message instead.
        Host.server.Stop();
        Do("press Leaderboard");
        Assert.StartsWith("Could not reach the leaderboard", Text("Scores"));
    }

    [Fact]
    public void TheInterstitialShowsAtTheThirdGame()
    {
        ToMenu();
        var shown = new List<bool>();
        foreach (var start in new[] { "press Play", "press Replay", "press Replay" })
            shown.Add(Output(() => { Do(start); EndRun(); }).Contains("Interstitial ad"));
        Assert.Equal(new[] { false, false, true }, shown);
    }

    [Fact]
    public void GooglePlayReportsScoresOnlyWhenSignedIn()
    {
        Environment.SetEnvironmentVariable("PLAY_GAMES_USER", "Ana");
        ToMenu();
        // When signed in, the player name replaces the country on the menu.
        Assert.Equal("Ana", Text("Country"));
        Do("press Play", "wait 1");
        int score = EndRun();
        Do("press Menu", "press More");
        Assert.Contains("Ana " + score, Output(() => Do("press Google Play")));

        // This run ends while signed out, so its score is not reported, and a later sign-in finds
        // no scores on the board.
        Environment.SetEnvironmentVariable("PLAY_GAMES_USER", null);
        Start();
        Do("press Claim", "press Play", "wait 1");
        EndRun();
        Do("press Menu", "press More");
        Environment.SetEnvironmentVariable("PLAY_GAMES_USER", "Ana");
        // The first press only signs in; the second shows the board.
        Do("press Google Play");
        Assert.Contains("no scores", Output(() => Do("press Google Play")));
    }

    [Fact]
    public void FpsOverlayScrollingBackgroundAndBenchmarkScene()
    {
        Start();
        Do("wait 1");
        // The first overlay label carries the frame rate, and the second carries the screen
        // resolution.
        Assert.Contains("(60 FPS)", GUI.labels[0]);
        Assert.Contains("1080 x 1920", GUI.labels[1]);
        var offset = World.objects.First(o => o.name == "Background").GetComponent<Renderer>().material.mainTextureOffset;
        // The background scrolls its texture 0.1 units per second of game time, checked to 4
        // decimals.
        Assert.Equal(Time.time * 0.1f, offset.y, 4);

        foreach (int spawnType in new[] { 0, 1 })
        {
            Host.BuildBenchmark(spawnType);
            World.Step(Host.FRAME);
            // Both spawn types place 12 "@" labels after one frame: type 0 uses TextMeshPro and
            // type 1 uses TextMesh.
            Assert.Equal(12, World.objects.Count(o => (spawnType == 0 ? o.GetComponent<TextMeshPro>()?.text : o.GetComponent<TextMesh>()?.text) == "@"));
        }
    }

    [Fact]
    public void ProfileIsWrittenAndReadBackAndOnlyPlayerDataIsAccepted()
    {
        Start();
        var save = Mangers.SaveLoad;
        // With no profile in the fresh directory, Load returns false and the defaults are an empty
        // country and 1 consecutive day.
        Assert.False(save.Load());
        Assert.Equal((string.Empty, 1), (save.playerData.Country, save.playerData.ConsecutiveDays));

        save.playerData.Country = "France";
        save.playerData.BestScore = 42;
        save.Save();
        // A blank object is put in place so the values checked next can only come from the file on
        // disk.
        save.playerData = new PlayerData();
        Assert.True(save.Load());
        Assert.Equal(("France", 42), (save.playerData.Country, save.playerData.BestScore));

        // The profile file is overwritten with a serialized list, and Load throws a
        // SerializationException rather than accepting that type.
        using (var file = File.Create(save.PerfectPath("data.dat")))
            new BinaryFormatter().Serialize(file, new List<int> { 42 });
        Assert.Throws<SerializationException>(() => save.Load());
    }
}
