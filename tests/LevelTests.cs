/*
 * Level drives a level the way the game flow does. Open sets the world and level on ManagerScenes
 * and loads the scene by name. Play also closes any tutorial and steps frames until an object
 * tagged Panel/Game exists. Touch forwards a contact message between two objects to EngineHost,
 * and Coins, Finish and Win build on it to end a run. Until steps at most 5000 frames and then
 * asserts its condition. LevelTests uses these to check winning and losing, challenge stars per
 * mission type, the clock, saved stars, the pause menu, the coin-doubling ad, reward animals,
 * tutorials and the gem.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Plays a level as the session does: the host sends the contacts of the balls.
/// </summary>
static class Level
{
    public static ManagerPlayer Player => ManagerPlayer.managerPlayer;
    public static ManagerMission Mission => ManagerMission.managerMission;
    public static GameObject Ball => GameObject.FindGameObjectWithTag("Ball");
    /// <summary>
    /// Child 10 of the win panel's child 2. Win and the ad test read whether it is active.
    /// </summary>
    public static GameObject AdButton => LevelScene.win.transform.GetChild(2).GetChild(10).gameObject;

    /// <summary>Loads the level as the map's button does, closes its tutorial and runs the intro
    /// until play starts.</summary>
    public static void Play(int world, int level)
    {
        Open(world, level);
        // Some levels have no tutorial child, so the close is done only when one is there.
        if (LevelScene.tutorials.transform.childCount > 0)
        {
            LevelScene.tutorials.transform.GetChild(0).GetComponent<FeaturesTutorials>().OnClickLevel();
        }
        // Until fails the test if Panel/Game never appears.
        Until(() => GameObject.FindGameObjectWithTag("Panel/Game") != null);
    }

    /// <summary>Loads the level as the map's button does.</summary>
    public static void Open(int world, int level)
    {
        // Set before the load. NextLevel later reads numLevel, as the menu test shows.
        ManagerScenes.managerScenes.numWorld = world;
        ManagerScenes.managerScenes.numLevel = level;
        // Two frames are enough for a level load.
        Boot.Load(LevelScene.Name(world, level), 2);
    }

    public static void Touch(GameObject a, GameObject b, string message = "OnTriggerEnter")
    {
        // EngineHost.Touch takes the message first, while this helper takes it last and defaults
        // to a trigger enter.
        EngineHost.Touch(message, a, b);
    }

    /// <summary>The ball picks up the first count coins.</summary>
    public static void Coins(int count)
    {
        // Coins are taken in index order. count must not exceed LevelScene.coins.Length.
        for (int i = 0; i < count; i++)
        {
            Touch(Ball, LevelScene.coins[i]);
        }
    }

    /// <summary>Every ball leaves the board, the first scored ones through the goal.</summary>
    public static void Finish(int scored)
    {
        // The first scored balls touch the goal. Every ball then gets a trigger exit from
        // colliderPlataform, the way a ball leaving the board is reported. A scored value above
        // the ball count scores every ball.
        GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
        for (int i = 0; i < balls.Length; i++)
        {
            if (i < scored)
            {
                Touch(balls[i], LevelScene.goal);
            }
            Touch(balls[i], LevelScene.colliderPlataform, "OnTriggerExit");
        }
        EngineHost.Frames(2);
    }

    /// <summary>All balls into the goal, then the win panel's counting, the ad declined if offered.</summary>
    public static void Win()
    {
        // With one ball, the loop scores just that ball. With two, both are scored.
        Finish(2);
        Until(() => LevelScene.win.gameObject.activeSelf);
        // Three seconds into the win panel, the ad offer is declined if it is shown, so the coin
        // and gem count can finish.
        EngineHost.Seconds(3);
        if (AdButton.activeSelf)
        {
            RewardsController.rewardsController.CancelAD();
        }
        Until(() => LevelScene.win.endCountCoinsGems);
    }

    public static void Until(Func<bool> done)
    {
        // The condition is checked before each frame, so at most 5000 frames run. The final
        // Assert.True reports a condition that was never met.
        for (int i = 0; i < 5000 && !done(); i++)
        {
            EngineHost.Frame();
        }
        Assert.True(done());
    }

    public static bool[] Challenges(int world, int level)
    {
        // starsChallenge is indexed [world-1, level-1, challenge], so world 1 level 1 reads [0, 0,
        // 0..2].
        bool[,,] stars = Player.starsChallenge;
        return new[] { stars[world - 1, level - 1, 0], stars[world - 1, level - 1, 1], stars[world - 1, level - 1, 2] };
    }
}

public class LevelTests
{
    [Fact]
    public void ALevelIsWonThroughTheGoalWithItsRewardsCountedAndLostWithoutABallInIt()
    {
        Boot.Fresh();
        Level.Play(1, 1);
        GameObject ball = Level.Ball;
        // The ball is a clone of the first animal prefab, placed under ball holder 0.
        Assert.Equal("preBall_01_Guepardo(Clone)", ball.name);
        Assert.Same(LevelScene.preBalls[0].transform, ball.transform.parent);
        Assert.True(ball.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(LevelScene.target.GetComponent<MovementTarget>().enabled);

        Level.Coins(2);
        Level.Touch(ball, LevelScene.gemCoin.transform.GetChild(0).gameObject);
        EngineHost.Frame();
        // The level's coin text reads 20 once two coins and the gem are taken. The player's coins
        // come only at the end of the win count, as 2 * CoinValue.
        Assert.Equal("20", GameObject.FindGameObjectWithTag("TextCoinsLevels").GetComponent<TextMeshProUGUI>().text);
        Assert.False(LevelScene.coins[0].activeSelf);
        Level.Win();
        // Three stars for world 1 level 1, a total of 3, all three challenges met and one gem.
        Assert.Equal(3, Level.Player.starsGeneral[0, 0]);
        Assert.Equal(3, Level.Player.starsPlayer);
        Assert.Equal(new[] { true, true, true }, Level.Challenges(1, 1));
        Assert.Equal(2 * LevelScene.CoinValue, Level.Player.coinsPlayer);
        Assert.Equal(1, Level.Player.gemsPlayer);
        Assert.True(LevelScene.win.stars[2].transform.GetChild(1).gameObject.activeSelf);
        Assert.False(LevelScene.buttons.buttonPause.activeSelf);
        Assert.False(LevelScene.target.GetComponent<MovementTarget>().enabled);

        // A replay with no ball in the goal ends in game over and leaves the earlier total of 3.
        Level.Play(1, 1);
        Level.Finish(0);
        Assert.True(LevelScene.buttons.panelGameOver.activeSelf);
        Assert.False(LevelScene.win.gameObject.activeSelf);
        Assert.False(LevelScene.buttons.buttonPause.activeSelf);
        Assert.Equal(3, Level.Player.starsPlayer);
        Assert.Empty(EngineHost.errors);
    }

    // Per mission type, a run of one ball into the goal that misses a challenge: world 2 plays two
    // balls.
    [Theory]
    [InlineData(1, 1, 1, 0, true, true, false)]   // 1: fewer coins than needCoins
    [InlineData(2, 2, 2, 0, true, true, false)]   // 2: fewer balls than needBalls
    [InlineData(1, 3, 3, 0, true, false, true)]   // 3: more coins than needCoins
    [InlineData(2, 4, 1, 0, true, true, false)]   // 4: fewer balls than needBalls
    [InlineData(1, 5, 0, 70, true, true, false)]  // 5: within needTime x multiplyTime only
    [InlineData(1, 5, 0, 100, true, false, false)] // 5: past it
    public void EachMissionTypeGivesItsChallengeStars(int world, int level, int coins, int seconds,
        bool first, bool second, bool third)
    {
        Boot.Fresh();
        Level.Play(world, level);
        // The mission type follows the level as (level-1)%5+1: level 5 gives type 5, and a level 6
        // would give type 1.
        Assert.Equal((level - 1) % 5 + 1, Level.Mission.tipMission);
        Level.Coins(coins);
        // Seconds waited before finishing, used by the timed cases: 70 keeps the second challenge
        // and 100 loses it.
        EngineHost.Seconds(seconds);
        Level.Finish(1);
        Assert.True(LevelScene.win.gameObject.activeSelf);
        Assert.Equal(new[] { first, second, third }, Level.Challenges(world, level));
        // starsGeneral equals the number of challenges met, for example true, true, false gives 2.
        Assert.Equal((first ? 1 : 0) + (second ? 1 : 0) + (third ? 1 : 0), Level.Player.starsGeneral[world - 1, level - 1]);
    }

    [Fact]
    public void MissionThreeCountsDownAndEndsTheGameAtZero()
    {
        Boot.Fresh();
        Level.Play(1, 3);
        TextMeshProUGUI clock = GameObject.FindGameObjectWithTag("TextClock").GetComponent<TextMeshProUGUI>();
        // The clock starts at 00:59 and counts down. At 58.5 s there is no game over yet; at 60 s
        // it reads 00:00 and the panel is up.
        Assert.Equal("00:59", clock.text);
        EngineHost.Seconds(58.5f);
        Assert.False(LevelScene.buttons.panelGameOver.activeSelf);
        EngineHost.Seconds(1.5f);
        Assert.Equal("00:00", clock.text);
        Assert.True(LevelScene.buttons.panelGameOver.activeSelf);
        // Ending on the clock earns no star.
        Assert.Equal(0, Level.Player.starsPlayer);
    }

    [Fact]
    public void SaveStarsRaisesTheTotalOnlyByTheImprovementAndKeepsEarnedChallenges()
    {
        Boot.Fresh();
        // Runs with 1, 2 and 0 coins on the same save give totals of 2, 3 and 3. A weaker run
        // lowers neither the level's stars nor the total, and challenges earned earlier stay true.
        foreach ((int coins, int total) in new[] { (1, 2), (2, 3), (0, 3) })
        {
            Level.Play(1, 1);
            Level.Coins(coins);
            Level.Finish(1);
            Assert.Equal(total, Level.Player.starsPlayer);
            Assert.Equal(total, Level.Player.starsGeneral[0, 0]);
        }
        Assert.Equal(new[] { true, true, true }, Level.Challenges(1, 1));
    }

    [Fact]
    public void InLevelMenuPausesRetriesAndGoesToTheNextLevelOrTheMap()
    {
        Boot.Fresh();
        // Paused in the intro, the pause enables the target, but no fixed step moves it.
        Level.Open(1, 1);
        // With a gyro tilt during the paused intro, ten frames leave the target where it was. The
        // second PauseScene unpauses before Play.
        LevelScene.buttons.PauseScene();
        Vector3 start = LevelScene.target.transform.position;
        EngineHost.SetGyro(new Vector3(0, 1, 0));
        EngineHost.Frames(10);
        Assert.Equal(start, LevelScene.target.transform.position);
        EngineHost.SetGyro(Vector3.zero);
        LevelScene.buttons.PauseScene();

        Level.Play(1, 1);
        ManagerButtons buttons = LevelScene.buttons;
        TextMeshProUGUI clock = GameObject.FindGameObjectWithTag("TextClock").GetComponent<TextMeshProUGUI>();
        // Pausing freezes the clock text, sets timeScale to 0, shows the pause panel and icon
        // child 0, and puts MusicVolume on the mixer at -23. Unpausing restores 1 and 0, shows
        // icon child 1 and re-enables the target.
        EngineHost.Seconds(2);
        buttons.PauseScene();
        string time = clock.text;
        EngineHost.Seconds(2);
        Assert.Equal(time, clock.text);
        Assert.Equal(0, Time.timeScale);
        Assert.True(buttons.panelPause.activeSelf);
        Assert.True(buttons.buttonPause.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Assets.mixer.GetFloat("MusicVolume", out float volume) && volume == -23f);
        Assert.False(LevelScene.target.GetComponent<MovementTarget>().enabled);
        buttons.PauseScene();
        EngineHost.Seconds(1);
        Assert.NotEqual(time, clock.text);
        Assert.Equal(1, Time.timeScale);
        Assert.False(buttons.panelPause.activeSelf);
        Assert.True(buttons.buttonPause.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Assets.mixer.GetFloat("MusicVolume", out volume) && volume == 0f);
        Assert.True(LevelScene.target.GetComponent<MovementTarget>().enabled);

        // ResetScene from a paused state sets timeScale back to 1 at once, before the reload runs.
        buttons.PauseScene();
        buttons.ResetScene();
        Assert.Equal(1, Time.timeScale);
        EngineHost.Frames(2);
        Assert.Equal("Level_01_001", SceneManager.GetActiveScene().name);
        // The reload makes new buttons, so LevelScene.buttons is a different instance.
        Assert.NotSame(buttons, LevelScene.buttons);

        // NextLevel from level 1 loads Level_01_002. With numLevel set to 20, it goes to
        // WorldsScene instead.
        LevelScene.buttons.NextLevel();
        EngineHost.Frames(2);
        Assert.Equal("Level_01_002", SceneManager.GetActiveScene().name);
        Assert.Equal(2, ManagerScenes.managerScenes.numLevel);
        ManagerScenes.managerScenes.numLevel = 20;
        LevelScene.buttons.NextLevel();
        EngineHost.Frames(2);
        Assert.Equal("WorldsScene", SceneManager.GetActiveScene().name);

        Level.Play(1, 2);
        // ChargeMain from a world 1 level returns to World_01.
        LevelScene.buttons.ChargeMain();
        EngineHost.Frames(2);
        Assert.Equal("World_01", SceneManager.GetActiveScene().name);
        Assert.Empty(EngineHost.errors);
    }

    [Theory]
    [InlineData(true, 22)]
    [InlineData(false, 11)]
    public void CoinDoublingAdHoldsTheCountingAndDoublesTheCoinsOnlyWhenWatched(bool watched, int coins)
    {
        Boot.Fresh();
        Level.Play(1, 1);
        // 11 and 22 coins split in fifths that float rounding leaves a sliver of.
        LevelScene.coins[1].GetComponent<CoinsValue>().value = 1;
        // With the second coin worth 1, the win text shows 11, so the first coin adds 10 here.
        // After 5 s, the ad button is up and the counting waits with coinsPlayer still at 0.
        Level.Coins(2);
        Level.Finish(1);
        EngineHost.Seconds(5);
        Assert.True(LevelScene.win.stars[2].transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Level.AdButton.activeSelf);
        Assert.Equal(0, Level.Player.coinsPlayer);
        Assert.Equal("11", LevelScene.win.textCoins.text);
        if (watched)
        {
            ManagerAds.managerAds.ShowAD();
        }
        else
        {
            RewardsController.rewardsController.CancelAD();
        }
        Level.Until(() => LevelScene.win.endCountCoinsGems);
        // Compared to 3 decimals: watched gives 22, declined gives 11.
        Assert.Equal(coins, Level.Player.coinsPlayer, 3);
        Assert.Equal("0", LevelScene.win.textCoins.text);
        Assert.False(Level.AdButton.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void RewardLevelsGiveOrUnlockTheirAnimalOnAWinAndSaveIt()
    {
        Boot.Fresh();
        GameObject[] animals = ManagerAnimal.managerAnimal.prefabsAnimals;
        // Tuples of world, level and the 1-based number of the animal that level rewards. Only
        // animal 2 is given; the others are only unlocked.
        foreach ((int world, int level, int animal) in new[] { (1, 3, 2), (1, 7, 3), (1, 11, 4), (1, 16, 5), (2, 1, 6), (2, 6, 7),
            (2, 11, 8), (2, 14, 9), (2, 20, 10) })
        {
            bool given = animal == 2;
            FeaturesBall features = animals[animal - 1].GetComponent<FeaturesBall>();
            Level.Play(world, level);
            // A given animal shows the present panel, and the others show the unlock panel. Child
            // 2 holds the name and child 3 the button checked after the win.
            GameObject panel = given ? ManagerRewardAnimal.managerRewardAnimal.panelPresentAnimal : ManagerRewardAnimal.managerRewardAnimal.panelUnlockedAnimal;
            Assert.True(panel.activeSelf);
            Assert.Equal(features.nameAnimal, panel.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text);
            Assert.False(features.unlocked);
            Level.Win();
            Assert.True(features.unlocked);
            Assert.Equal(given, features.obtained);
            Assert.True(panel.transform.GetChild(3).GetComponent<UnityEngine.UI.Button>().interactable);
        }

        // Replaying a reward level does not present the animal again.
        Level.Play(1, 3);
        Assert.False(ManagerRewardAnimal.managerRewardAnimal.isPresentAnimal);
        // After a restart, every animal from index 1 on is unlocked and only index 1 is obtained,
        // all read from the save.
        Boot.Restart();
        animals = ManagerAnimal.managerAnimal.prefabsAnimals;
        for (int i = 1; i < animals.Length; i++)
        {
            Assert.True(animals[i].GetComponent<FeaturesBall>().unlocked);
            Assert.Equal(i == 1, animals[i].GetComponent<FeaturesBall>().obtained);
        }
    }

    [Fact]
    public void ALevelsTutorialHoldsThePlayUntilClosedAndIsNotShownOnceSeen()
    {
        Boot.Fresh();
        Level.Open(1, 1);
        FeaturesTutorials tutorial = LevelScene.tutorials.transform.GetChild(0).GetComponent<FeaturesTutorials>();
        // Five seconds in, tutorial number 1 still shows its text with {0} replaced by a line
        // break, and play has not begun.
        EngineHost.Seconds(5);
        Assert.Equal(1, tutorial.numTuto);
        Assert.Equal(ManagerLanguage.managerLanguage.tutorials[0].Replace("{0}", Environment.NewLine),
            tutorial.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text);
        Assert.Null(GameObject.FindGameObjectWithTag("Panel/Game"));
        tutorial.OnClickLevel();
        Level.Until(() => GameObject.FindGameObjectWithTag("Panel/Game") != null);
        // Closing the tutorial removes its child from the tutorials object.
        Assert.Equal(0, LevelScene.tutorials.transform.childCount);

        // Reloading the level, or restarting on the same save, shows no tutorial, and endTuto is
        // set.
        Boot.Load("Level_01_001");
        Assert.Equal(0, LevelScene.tutorials.transform.childCount);
        Boot.Restart();
        Level.Open(1, 1);
        Assert.Equal(0, LevelScene.tutorials.transform.childCount);
        Assert.True(ManagerTutorials.managerTutorials.endTuto);
    }

    [Fact]
    public void TheGemGivesWayToACoinOnceTheLevelIsWonWithIt()
    {
        Boot.Fresh();
        Level.Play(1, 1);
        // gemCoin child 0 is the gem and child 1 the coin. After a won run that took the gem, the
        // coin is shown in its place.
        GameObject gem = LevelScene.gemCoin.transform.GetChild(0).gameObject;
        Assert.True(gem.activeSelf);
        Assert.False(LevelScene.gemCoin.transform.GetChild(1).gameObject.activeSelf);
        Level.Touch(Level.Ball, gem);
        Level.Win();

        Level.Play(1, 1);
        Assert.False(LevelScene.gemCoin.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(LevelScene.gemCoin.transform.GetChild(1).gameObject.activeSelf);
    }
}
