/*
 * Covers start-up: the loading scene handing over to the title, the language taken from the device
 * culture passed to Boot.Fresh, and the save file restoring player, animal, ad, tutorial and
 * language state across Boot.Restart. It also covers parsing the per-language text files under
 * StreamingAssets/TextsLanguages. Text checks read StartScenes.startLabel, which each loaded
 * language rewrites.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoadingScreenFillsItsSliderAndOpensTheTitle()
    {
        Boot.Fresh();
        SceneManager.LoadScene("LoadingScene");
        // After three frames the loading scene is still active with the slider at 0.9; one more
        // frame switches to StartScene.
        EngineHost.Frames(3);
        Assert.Equal("LoadingScene", SceneManager.GetActiveScene().name);
        Assert.Equal(0.9f, StartScenes.sliderLoad.value);
        EngineHost.Frame();
        Assert.Equal("StartScene", SceneManager.GetActiveScene().name);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void TitleSpeaksTheDeviceLanguageAndPlayOpensTheWorlds()
    {
        // The culture es-ES becomes the language code ES.
        Boot.Fresh("es-ES");
        Assert.Equal("ES", ManagerLanguage.managerLanguage.language);
        Assert.Equal("Jugar", StartScenes.startLabel.text);
        // numWorld is set to 2 beforehand so the test can see Play reset it, and numLevel, to 0.
        ManagerScenes.managerScenes.numWorld = 2;
        ManagerApp.managerApp.Play();
        EngineHost.Frames(2);
        Assert.Equal("WorldsScene", SceneManager.GetActiveScene().name);
        Assert.Equal(0, ManagerScenes.managerScenes.numWorld);
        Assert.Equal(0, ManagerScenes.managerScenes.numLevel);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void SaveFileRestoresEveryFieldAndTheSavedLanguageWinsOverTheDevice()
    {
        // de-DE is the device culture, but the saved FR is what the restart restores.
        Boot.Fresh("de-DE");
        ManagerPlayer player = ManagerPlayer.managerPlayer;
        player.coinsPlayer = 120;
        player.gemsPlayer = 7;
        player.starsPlayer = 5;
        player.worldEnabled[1] = true;
        player.starsGeneral[0, 2] = 3;
        player.starsChallenge[0, 2, 1] = true;
        player.gemsWon[0, 2, 0] = true;
        // Slot 1 set to 2 comes back and resolves animalSelected[1] to prefabsAnimals[2]; the
        // other slots stay -1.
        ManagerAnimal.managerAnimal.numAnimalsSelected[1] = 2;
        DateTime watched = new DateTime(2026, 12, 1, 10, 30, 0);
        ManagerAds.managerAds.timeLocal[0] = watched;
        ManagerAnimal.managerAnimal.prefabsAnimals[2].GetComponent<FeaturesBall>().unlocked = true;
        ManagerAnimal.managerAnimal.prefabsAnimals[2].GetComponent<FeaturesBall>().obtained = true;
        ManagerAnimal.managerAnimal.SaveFeaturesAnimals();
        // tutorialsFeatures[3] comes back as the view flag of tutorial prefab 3.
        ManagerTutorials.managerTutorials.tutorialsFeatures[3] = true;
        ManagerLanguage.managerLanguage.language = "FR";
        ManagerApp.managerApp.Guardar();

        Boot.Restart();
        player = ManagerPlayer.managerPlayer;
        Assert.Equal(new float[] { 120, 7, 5 }, new[] { player.coinsPlayer, player.gemsPlayer, player.starsPlayer });
        Assert.True(player.worldEnabled[1]);
        Assert.Equal(3, player.starsGeneral[0, 2]);
        Assert.True(player.starsChallenge[0, 2, 1]);
        // Only the entries that were set come back true; neighbours such as [0,2,0] stay false.
        Assert.False(player.starsChallenge[0, 2, 0]);
        Assert.True(player.gemsWon[0, 2, 0]);
        Assert.Equal(new[] { -1, 2, -1, -1, -1 }, ManagerAnimal.managerAnimal.numAnimalsSelected);
        Assert.Same(ManagerAnimal.managerAnimal.prefabsAnimals[2], ManagerAnimal.managerAnimal.animalSelected[1]);
        Assert.Equal(watched, ManagerAds.managerAds.timeLocal[0]);
        FeaturesBall zebra = ManagerAnimal.managerAnimal.prefabsAnimals[2].GetComponent<FeaturesBall>();
        Assert.True(zebra.unlocked && zebra.obtained);
        // prefabsAnimals[1] stays locked, so the restored flags land on their own index only.
        Assert.False(ManagerAnimal.managerAnimal.prefabsAnimals[1].GetComponent<FeaturesBall>().unlocked);
        Assert.True(ManagerTutorials.managerTutorials.prefabsTutorials[3].GetComponent<FeaturesTutorials>().view);
        Assert.Equal("FR", ManagerLanguage.managerLanguage.language);
        Assert.Equal("Jouer", StartScenes.startLabel.text);
        Assert.Empty(EngineHost.errors);
    }

    [Fact]
    public void LanguageFilesFillTheAnimalAndTutorialPrefabs()
    {
        Boot.Fresh();
        ManagerLanguage.managerLanguage.LoadFileLanguage("DE");
        FeaturesBall lion = ManagerAnimal.managerAnimal.prefabsAnimals[3].GetComponent<FeaturesBall>();
        Assert.Equal("Löwe", lion.nameAnimal);
        // Loaded descriptions keep the {0} placeholder as it stands in the file.
        Assert.Equal("Der König der Savanne{0}rollt mit großer Würde.", lion.descriptionAnimal);
        Assert.StartsWith("Neige dein Gerät", ManagerTutorials.managerTutorials.prefabsTutorials[0].GetComponent<FeaturesTutorials>().textTutorial);
        Assert.Equal("Spielen", StartScenes.startLabel.text);
        // worlds holds the screen title first, then one entry per world.
        Assert.Equal(new[] { "Welten", "Welt 1{0}Savanne", "Welt 2{0}Dschungel" }, ManagerLanguage.managerLanguage.worlds);
        Assert.Equal("Mission", ManagerLanguage.managerLanguage.buttons[10]);

        // Files that end with a line break load the same.
        string files = Path.Combine(Application.streamingAssetsPath, "TextsLanguages");
        // DE_ is a copy of DE with "\n" appended to each file; loading FR in between means the
        // German values checked afterwards must come from the copy.
        Directory.CreateDirectory(Path.Combine(files, "DE_"));
        foreach (string file in Directory.GetFiles(Path.Combine(files, "DE")))
        {
            File.WriteAllText(Path.Combine(files, "DE_", Path.GetFileName(file)), File.ReadAllText(file) + "\n");
        }
        ManagerLanguage.managerLanguage.LoadFileLanguage("FR");
        ManagerLanguage.managerLanguage.LoadFileLanguage("DE_");
        // The copy is deleted before the assertions, which read values that were already loaded.
        Directory.Delete(Path.Combine(files, "DE_"), true);
        Assert.Equal("Löwe", lion.nameAnimal);
        Assert.Equal("Mission", ManagerLanguage.managerLanguage.buttons[10]);
        Assert.Equal("Spielen", StartScenes.startLabel.text);
    }
}
