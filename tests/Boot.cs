using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static, like the engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the example does, in a fresh save folder.
/// </summary>
static class Boot
{
    public static string folder;

    /// <summary>A fresh engine and save folder, with the device in the given culture.</summary>
    public static void Fresh(string culture = "en-US")
    {
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Restart();
    }

    /// <summary>A new start on the same save folder: the title scene with its managers.</summary>
    public static void Restart()
    {
        EngineHost.Reset();
        EngineHost.persistentDataPath = folder;
        Scenes.Register();
        SceneManager.LoadScene("StartScene");
        EngineHost.Frames(2);
    }

    /// <summary>The features of animal prefab i.</summary>
    public static FeaturesBall Animal(int i)
    {
        return ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>();
    }

    /// <summary>Loads a scene as ManagerScenes does and lets its first frames run.</summary>
    public static void Load(string scene, int frames = 3)
    {
        ManagerScenes.managerScenes.ChargeScene(scene);
        EngineHost.Frames(frames);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }
}
