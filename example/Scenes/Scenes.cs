using UnityEngine;

/// <summary>
/// Registers every scene that the scripts load with the code that builds it.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Assets.Make();
        StartScenes.Register();
        WorldScenes.Register();
        ShopScenes.Register();
        LevelScene.Register();
    }
}
