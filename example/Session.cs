using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One session the way a player taps: each tap is a call of the public method that the scene's
/// button would call.
/// </summary>
public static partial class Session
{
    public static void Run()
    {
        Title();
        WorldsScreen();
        Map();
        Levels();
        Map();
        Shop();
        Collection();
        Options();
        Exit();
    }

    /// <summary>The title with what the save file restored, then Play.</summary>
    private static void Title()
    {
        ManagerPlayer player = ManagerPlayer.managerPlayer;
        Console.WriteLine("Title: \"" + StartScenes.startLabel.text + "\" (language " + ManagerLanguage.managerLanguage.language + ")");
        Console.WriteLine("Saved progress: " + player.coinsPlayer + " coins, " + player.gemsPlayer + " gems, " + player.starsPlayer + " stars");
        ManagerApp.managerApp.Play();
        EngineHost.Frames(2);
        Console.WriteLine("Play -> " + SceneManager.GetActiveScene().name);
    }
}
