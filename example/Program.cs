using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the scenes, points the save folder at the first argument (default save/),
/// loads LoadingScene and plays one session, printing what each screen shows.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : "save";
        Directory.CreateDirectory(folder);
        EngineHost.persistentDataPath = folder;
        Scenes.Register();

        SceneManager.LoadScene("LoadingScene");
        EngineHost.Frames(5);
        Session.Run();

        foreach (Exception e in EngineHost.errors)
        {
            Console.Error.WriteLine(e);
        }
    }
}
