using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Session
{
    /// <summary>World 1's levels 1 to 7 played to a win in turn, then back to the map.</summary>
    private static void Levels()
    {
        // Level 1 opens from the map, and each later level comes through the win panel's next
        // button.
        WorldScenes.mapButtons.ChargeLevel(1);
        EngineHost.Frames(2);
        // Only the first level prints the tutorial, intro, tilt and pickup details.
        PlayLevel(true);
        // Levels 2 to 7 make seven levels in all, the count behind LevelScene's coin note.
        for (int level = 2; level <= 7; level++)
        {
            LevelScene.buttons.NextLevel();
            EngineHost.Frames(2);
            PlayLevel(false);
        }
        LevelScene.buttons.ChargeMain();
        EngineHost.Frames(2);
    }

    /// <summary>The tutorial closed if one opens, the intro, two coins and the gem, the goal, the fall
    /// off the board, and the win panel's counting, with the coin doubling ad watched if offered.</summary>
    private static void PlayLevel(bool first)
    {
        string scene = SceneManager.GetActiveScene().name;
        ManagerPlayer player = ManagerPlayer.managerPlayer;
        // The totals are taken before play, so the summary prints what this level added.
        float coins = player.coinsPlayer, gems = player.gemsPlayer;
        if (LevelScene.tutorials.transform.childCount > 0)
        {
            Transform tutorial = LevelScene.tutorials.transform.GetChild(0);
            if (first)
            {
                // The tutorial's text is child 1, after ButtonClose, and its line breaks are
                // flattened to one line.
                string text = tutorial.GetChild(1).GetComponent<TextMeshProUGUI>().text.Replace(Environment.NewLine, " ");
                Console.WriteLine(scene + ": tutorial " + tutorial.GetComponent<FeaturesTutorials>().numTuto + " \"" + text + "\" closed");
            }
            tutorial.GetComponent<FeaturesTutorials>().OnClickLevel();
        }
        Until(() => GameObject.FindGameObjectWithTag("Panel/Game") != null);
        if (first)
        {
            Console.WriteLine("Intro played, mission " + ManagerMission.managerMission.tipMission + ": " + Challenges());
            EngineHost.SetGyro(new Vector3(0, 1, 0));
            EngineHost.Seconds(0.25f);
            EngineHost.SetGyro(Vector3.zero);
            // This is the angle between the board's up and world up. For example, up.y = 0.966
            // gives acos(0.966) ≈ 15.0 degrees.
            double tilt = Math.Acos(LevelScene.board.transform.up.y) * 180 / Math.PI;
            Console.WriteLine("Tilt: the gyro turns the target to " + LevelScene.target.transform.position + ", the board tilts "
                + tilt.ToString("F1") + " degrees toward it");
        }

        GameObject ball = GameObject.FindGameObjectWithTag("Ball");
        GameObject gem = LevelScene.gemCoin.transform.GetChild(0).gameObject;
        // Once the gem is won, child 0 is inactive, so only the two coins and the goal are
        // touched.
        bool gemShown = gem.activeSelf;
        foreach (GameObject pickup in new[] { LevelScene.coins[0], LevelScene.coins[1], gemShown ? gem : null, LevelScene.goal })
        {
            if (pickup != null)
            {
                EngineHost.Touch("OnTriggerEnter", ball, pickup);
            }
        }
        // Leaving the platform collider is the fall off the board.
        EngineHost.Touch("OnTriggerExit", ball, LevelScene.colliderPlataform);
        if (first)
        {
            Console.WriteLine(ball.GetComponent<FeaturesBall>().nameAnimal + ": 2 coins" + (gemShown ? " and the gem" : " (the gem won before)")
                + ", into the goal, off the board");
        }

        Until(() => LevelScene.win.gameObject.activeSelf);
        EngineHost.Seconds(3);
        // This is Results' ButtonAd, child 10 of win child 2.
        bool offered = LevelScene.win.transform.GetChild(2).GetChild(10).gameObject.activeSelf;
        if (offered)
        {
            ManagerAds.managerAds.ShowAD();
        }
        // This waits until the counting ends, so the totals read below include any doubled coins.
        Until(() => LevelScene.win.endCountCoinsGems);
        if (first)
        {
            Console.WriteLine("Win panel: coin doubling ad " + (offered ? "offered and watched" : "not offered"));
        }

        ManagerRewardAnimal reward = ManagerRewardAnimal.managerRewardAnimal;
        string animal = reward.isPresentAnimal ? ", animal given: " + AnimalName(reward.panelPresentAnimal)
            : reward.isUnlockedAnimal ? ", animal unlocked: " + AnimalName(reward.panelUnlockedAnimal) : "";
        Console.WriteLine(scene + " won (mission " + ManagerMission.managerMission.tipMission + "): " + ManagerMission.managerMission.stars
            + " stars, +" + (player.coinsPlayer - coins) + " coins, +" + (player.gemsPlayer - gems) + " gems" + animal
            + "; totals " + player.coinsPlayer + " coins, " + player.gemsPlayer + " gems, " + player.starsPlayer + " stars");
    }

    private static string Challenges()
    {
        PanelMission mission = LevelScene.buttons.panelIni.GetComponent<PanelMission>();
        return string.Join(", ", Array.ConvertAll(mission.textChallenges, t => t.GetComponent<TextMeshProUGUI>().text));
    }

    private static string AnimalName(GameObject panel)
    {
        return panel.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;
    }

    // Runs frames until done holds, for at most a minute.
    private static void Until(Func<bool> done)
    {
        // This gives up silently after 3000 frames, about a minute at 50 frames a second. The
        // caller goes on even if done never held.
        for (int i = 0; i < 3000 && !done(); i++)
        {
            EngineHost.Frame();
        }
    }
}
