using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The worlds screen, a world's map, the options panel with its language buttons, and Exit.
/// </summary>
public static partial class Session
{
    /// <summary>The worlds screen: star total, world names, which world is open, world 2's cost;
    /// then world 1's button.</summary>
    private static void WorldsScreen()
    {
        ManagerWorld world = WorldScenes.world;
        Console.WriteLine("Worlds: \"" + ChangeLanguage.changeLanguage.worldTitle.text + "\", " + world.textStarsPlayer.text + " stars, "
            + WorldScenes.coins.text + " coins, " + WorldScenes.gems.text + " gems");
        for (int i = 0; i < world.buttonWorld.Length; i++)
        {
            Transform button = world.buttonWorld[i].transform;
            string state = "open";
            if (!button.GetComponent<Button>().interactable)
            {
                TextMeshProUGUI cost = button.GetChild(3).GetChild(1).GetComponent<TextMeshProUGUI>();
                bool enough = button.GetChild(3).GetComponent<Button>().interactable;
                state = "locked, costs " + cost.text + " stars" + (enough ? " (enough to open it)" : " (red, not enough)");
            }
            Console.WriteLine("  " + OneLine(button.GetChild(4).GetComponent<TextMeshProUGUI>().text) + ": " + state);
        }
        WorldScenes.worldsButtons.ChargeWorld(1);
        EngineHost.Frames(2);
        Console.WriteLine("ChargeWorld(1) -> " + SceneManager.GetActiveScene().name);
    }

    /// <summary>The open map: its open levels with their challenge stars, and the locked ones.</summary>
    private static void Map()
    {
        List<string> open = new List<string>();
        List<string> locked = new List<string>();
        foreach (GameObject button in WorldScenes.levels.buttonsLevels)
        {
            string number = button.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text;
            if (!button.GetComponent<Button>().interactable)
            {
                locked.Add(number);
                continue;
            }
            string stars = "";
            for (int s = 3; s <= 5; s++)
            {
                stars += button.transform.GetChild(s).GetChild(0).gameObject.activeSelf ? "*" : "-";
            }
            open.Add(number + " [" + stars + "]");
        }
        Console.WriteLine("Map " + SceneManager.GetActiveScene().name + " \"" + ChangeLanguage.changeLanguage.worldTitle.text + "\": open "
            + string.Join(", ", open) + (locked.Count > 0 ? "; locked " + locked[0] + "-" + locked[locked.Count - 1] : ""));
    }

    /// <summary>Back to the worlds screen, options, Spanish through the language button, the labels
    /// again.</summary>
    private static void Options()
    {
        ManagerScenes.managerScenes.ChargeScene("WorldsScene");
        EngineHost.Frames(2);
        Console.WriteLine("Back -> " + SceneManager.GetActiveScene().name);
        PanelOptionsButtons buttons = WorldScenes.options.buttons;
        buttons.PanelOptions();
        buttons.PanelLanguage();
        Console.WriteLine("Options (" + ManagerLanguage.managerLanguage.language + "): " + Labels());
        buttons.SelectedLanguage(1);
        ManagerLanguage.managerLanguage.LoadFileLanguage("ES");
        Console.WriteLine("Spanish (" + ManagerLanguage.managerLanguage.language + ", marked "
            + (buttons.languagesButtons[0].transform.GetChild(0).gameObject.activeSelf ? "ES" : "none") + "): " + Labels());
    }

    /// <summary>The exit panel and its confirm button.</summary>
    private static void Exit()
    {
        WorldScenes.options.buttons.PanelExit();
        WorldScenes.options.buttons.ExitApplication();
        EngineHost.Frame();
        Console.WriteLine("Exit -> " + (EngineHost.quitRequested ? "the app quit" : "still running"));
    }

    private static string Labels()
    {
        Options o = WorldScenes.options;
        ManagerWorld world = WorldScenes.world;
        return string.Join(" | ", o.optionsTitle.text, o.soundButton.text, o.music.text, o.tutorialButton.text, o.languagesButton.text,
            o.credits.text, o.exit.text) + "; \"" + ChangeLanguage.changeLanguage.worldTitle.text + "\": "
            + OneLine(world.buttonWorld[0].transform.GetChild(4).GetComponent<TextMeshProUGUI>().text) + ", "
            + OneLine(world.buttonWorld[1].transform.GetChild(4).GetComponent<TextMeshProUGUI>().text);
    }

    private static string OneLine(string text)
    {
        return text.Replace(Environment.NewLine, " ");
    }
}
