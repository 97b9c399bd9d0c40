/*
 * Exercises the worlds screen and the world maps: star totals and world costs, opening a world,
 * level buttons and their stars, loading a level behind an interstitial ad, the daily gems ad
 * countdown, and the BotonDios button. Map loads WorldsScene when needed, calls ChargeWorld and
 * checks that World_0N became active. Open, Stars and Text read level buttons by child position: 1
 * the lock cover, 2 the number, 3 to 5 the stars. Progress is changed directly on ManagerPlayer,
 * and an open map shows it only after the next load.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The worlds screen, the maps, the daily gems ad and the test button.
/// </summary>
public class WorldsTests
{
    [Fact]
    public void WorldsScreenShowsStarsNamesAndCostAndOpensAWorldAtItsCost()
    {
        Boot.Fresh();
        // One star short of World2Stars; the screen shows 19 stars against a cost of 20, so
        // World2Stars is 20.
        ManagerPlayer.managerPlayer.starsPlayer = WorldScenes.World2Stars - 1;
        Boot.Load("WorldsScene");
        Transform cost = WorldScenes.world.buttonWorld[1].transform.GetChild(3);
        Assert.Equal("19", WorldScenes.world.textStarsPlayer.text);
        Assert.Equal("Worlds", ChangeLanguage.changeLanguage.worldTitle.text);
        Assert.Equal("World 1" + Environment.NewLine + "Savanna", Text(WorldScenes.world.buttonWorld[0].transform.GetChild(4)));
        Assert.Equal("20", Text(cost.GetChild(1)));
        Assert.Equal(new Color(255, 0, 0), cost.GetChild(1).GetComponent<TextMeshProUGUI>().color);
        // The cost button, child 3, stays disabled while the stars are short.
        Assert.False(cost.GetComponent<Button>().interactable);

        // Having exactly the cost enables the cost button and turns its text black.
        ManagerPlayer.managerPlayer.starsPlayer = WorldScenes.World2Stars;
        Boot.Load("WorldsScene");
        GameObject world2 = WorldScenes.world.buttonWorld[1];
        Assert.Equal(new Color(0, 0, 0), world2.transform.GetChild(3).GetChild(1).GetComponent<TextMeshProUGUI>().color);
        Assert.True(world2.transform.GetChild(3).GetComponent<Button>().interactable);
        // OnEnableWorld(1) opens the second world: its button becomes interactable, the lock and
        // the cost hide, and the name shows.
        WorldScenes.world.OnEnableWorld(1);
        Assert.True(world2.GetComponent<Button>().interactable);
        Assert.False(world2.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(world2.transform.GetChild(3).gameObject.activeSelf);
        Assert.True(world2.transform.GetChild(4).gameObject.activeSelf);

        // Open from now on: the next visit shows it open and its button opens its map.
        Boot.Load("WorldsScene");
        Assert.True(WorldScenes.world.buttonWorld[1].GetComponent<Button>().interactable);
        Map(2);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void MapNumbersLevelsShowsStarsAndUnlocksTheNextLevelsOncePerVisit()
    {
        Boot.Fresh();
        bool[,,] stars = ManagerPlayer.managerPlayer.starsChallenge;
        // The middle star of world 1's first level, [0,0,1], opens level 2 only.
        stars[0, 0, 1] = true;
        Map(1);
        GameObject[] buttons = WorldScenes.levels.buttonsLevels;
        // Labels are zero-padded to two digits, from "01" on buttons[0] to "20" on buttons[19].
        Assert.Equal("01", Text(buttons[0].transform.GetChild(2)));
        Assert.Equal("20", Text(buttons[19].transform.GetChild(2)));
        Assert.Equal("World 1 Savanna", ChangeLanguage.changeLanguage.worldTitle.text);
        // Sprite names count world and level from one: buttons[2] in world 1 uses level_01_03.
        Assert.Same(Assets.Sprite("level_01_03"), buttons[2].transform.GetChild(0).GetComponent<Image>().sprite);
        Assert.Equal(new[] { false, true, false }, Stars(buttons[0]));
        Assert.True(Open(buttons[1]));
        Assert.False(Open(buttons[2]));

        // Stars earned while the map is open count at the next visit, which opens every level
        // whose previous one has a star.
        stars[0, 1, 0] = true;
        stars[0, 2, 2] = true;
        // Frames alone do not refresh the open map.
        EngineHost.Frames(2);
        Assert.False(Open(buttons[2]));
        Map(1);
        buttons = WorldScenes.levels.buttonsLevels;
        // Level 2 has a star at [0,1,0], so level 3 opens; level 3 has one at [0,2,2], so level 4
        // opens; level 4 has none, so level 5 stays closed.
        Assert.True(Open(buttons[2]) && Open(buttons[3]));
        Assert.False(Open(buttons[4]));
        Assert.Equal(new[] { false, false, true }, Stars(buttons[2]));

        Map(2);
        buttons = WorldScenes.levels.buttonsLevels;
        // Level 2 of world 2 is locked, and its cover shows levelLocked_02_02.
        Assert.Same(Assets.Sprite("levelLocked_02_02"), buttons[1].transform.GetChild(1).GetChild(0).GetComponent<Image>().sprite);
        Assert.False(Open(buttons[1]));
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void ChargeLevelShowsALoadedInterstitialAndAsksForTheLevelWithItsMusic()
    {
        Boot.Fresh();
        Map(1);
        int shown = 0;
        // The counter shows the interstitial was shown and closed before ChargeLevel returned.
        ManagerAds.managerAds.interstitial.OnAdClosed += (sender, args) => shown++;
        WorldScenes.mapButtons.ChargeLevel(3);
        Assert.Equal(1, shown);
        // The time scale is back at 1, and the level's music clip is set before the scene changes.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("StrangeBell", ManagerAudio.managerAudio.audioMusic.clip.name);
        EngineHost.Frame();
        // The argument 3 appears as is in Level_01_003, with world 1 coming from the map loaded
        // above.
        Assert.Equal("Level_01_003", SceneManager.GetActiveScene().name);

        Boot.Load("WorldsScene");
        // Back on the worlds screen, the menu music replaces the level's.
        Assert.Equal("MainSoundtrackMenu", ManagerAudio.managerAudio.audioMusic.clip.name);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void DailyAdCountsDownADayAfterTheLastWatchAndGivesGemsOnlyWhenReady()
    {
        Boot.Fresh();
        (TimeSpan left, string text)[] waits =
        {
            (new TimeSpan(5, 30, 0), "^5 h$"), (new TimeSpan(0, 30, 30), "^30:[23][0-9]$"), (TimeSpan.FromSeconds(20.5), "^(19|20) s$")
        };
        foreach ((TimeSpan left, string text) wait in waits)
        {
            // Setting the last watch to a day ago plus wait.left leaves wait.left until the next
            // ad: 5 h 30 min shows "5 h" in whole hours, 30 min 30 s shows minutes and seconds
            // with a margin for elapsed time, and 20.5 s shows 19 or 20 s.
            ManagerAds.managerAds.timeLocal[0] = DateTime.Now - TimeSpan.FromDays(1) + wait.left;
            Boot.Load("WorldsScene");
            Assert.Matches(wait.text, Text(WorldScenes.rewards.ad01[0].transform.GetChild(1).GetChild(0)));
            // While waiting, child 0, the ready state, stays hidden.
            Assert.False(WorldScenes.rewards.ad01[0].transform.GetChild(0).gameObject.activeSelf);
        }
        // Showing the ad while it is still counting down gives no gems.
        WorldScenes.rewards.ActivateDesactivatedPanel();
        ManagerAds.managerAds.ShowAD();
        Assert.Equal(0f, ManagerPlayer.managerPlayer.gemsPlayer);

        // A watch exactly a day ago makes the ad ready after one frame: child 0 shows and the
        // countdown, child 1, hides.
        ManagerAds.managerAds.timeLocal[0] = DateTime.Now.AddDays(-1);
        EngineHost.Frame();
        Transform ad = WorldScenes.rewards.ad01[0].transform;
        Assert.True(ad.GetChild(0).gameObject.activeSelf);
        Assert.False(ad.GetChild(1).gameObject.activeSelf);
        WorldScenes.rewards.ActivateDesactivatedPanel();
        ManagerAds.managerAds.ShowAD();
        // A watched ad gives 2 gems, updates the counter and restarts the countdown, which shows
        // 23 h because part of an hour has already passed.
        EngineHost.Frames(2);
        Assert.Equal(2f, ManagerPlayer.managerPlayer.gemsPlayer);
        Assert.Equal("2", WorldScenes.gems.text);
        Assert.Equal("23 h", Text(ad.GetChild(1).GetChild(0)));
        Assert.False(ad.GetChild(0).gameObject.activeSelf);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void TestButtonUnlocksAllThenResetsAllButAnimalOne()
    {
        // Its toggle is a private static: it outlives scenes, restarts and other tests.
        typeof(BotonDios).GetField("dios", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Boot.Fresh();
        Boot.Load("WorldsScene");
        WorldScenes.dios.BotonDiosFuncion();
        EngineHost.Frames(2);
        ManagerPlayer player = ManagerPlayer.managerPlayer;
        // The unlocking press sets 60 stars, 100000 coins and 500 gems and fills challenges up to
        // [1,19,2], the last star of world 2's twentieth level.
        Assert.Equal((60f, 100000f, 500f), (player.starsPlayer, player.coinsPlayer, player.gemsPlayer));
        Assert.True(player.starsChallenge[1, 19, 2]);
        Assert.Equal("60", WorldScenes.world.textStarsPlayer.text);
        Assert.True(WorldScenes.world.buttonWorld[1].transform.GetChild(3).GetComponent<Button>().interactable);
        Assert.True(Boot.Animal(9).obtained);

        // The second press resets the totals, the stars and the animals; Frames(2) lets the screen
        // redraw to 0.
        WorldScenes.dios.BotonDiosFuncion();
        EngineHost.Frames(2);
        player = ManagerPlayer.managerPlayer;
        Assert.Equal((0f, 0f, 0f), (player.starsPlayer, player.coinsPlayer, player.gemsPlayer));
        Assert.False(player.starsChallenge[1, 19, 2]);
        Assert.Equal(0, player.starsGeneral[0, 0]);
        Assert.Equal("0", WorldScenes.world.textStarsPlayer.text);
        // Animal 1 ends neither unlocked nor obtained.
        Assert.False(Boot.Animal(1).unlocked || Boot.Animal(1).obtained);
        Assert.Empty(EngineHost.errors);
    }

    /// <summary>From the worlds screen, a world's button and its map's first frames.</summary>
    private static void Map(int world)
    {
        // Reloads only from another scene, so Map can follow a previous Map call.
        if (SceneManager.GetActiveScene().name != "WorldsScene")
        {
            Boot.Load("WorldsScene");
        }
        WorldScenes.worldsButtons.ChargeWorld(world);
        EngineHost.Frames(2);
        Assert.Equal("World_0" + world, SceneManager.GetActiveScene().name);
    }

    private static bool Open(GameObject level)
    {
        // A level counts as open only with an interactable button and a hidden lock cover.
        return level.GetComponent<Button>().interactable && !level.transform.GetChild(1).gameObject.activeSelf;
    }

    // Each star shows its earned image or its empty one.
    private static bool[] Stars(GameObject level)
    {
        bool[] earned = new bool[3];
        for (int s = 0; s < 3; s++)
        {
            Transform star = level.transform.GetChild(3 + s);
            // Exactly one of a star's two images shows, and child 0 is the earned one.
            Assert.NotEqual(star.GetChild(0).gameObject.activeSelf, star.GetChild(1).gameObject.activeSelf);
            earned[s] = star.GetChild(0).gameObject.activeSelf;
        }
        return earned;
    }

    private static string Text(Transform label)
    {
        return label.GetComponent<TextMeshProUGUI>().text;
    }
}
