/*
 * Writes localized strings from ManagerLanguage into the scene's TextMeshPro labels, choosing
 * which labels to fill by the scene kind set in the inspector. ResetLanguage dispatches to one
 * per-scene method. The menu scenes share the shop, collection and options button labels and the
 * options panel text. Some scenes also ask other components (world buttons, shop, collection,
 * mission panels) to refresh their own text. A static reference to the last awakened instance lets
 * other code call ResetLanguage.
 */
using UnityEngine;
using TMPro;
using System;

public class ChangeLanguage : MonoBehaviour {

    public static ChangeLanguage changeLanguage;
    /// <summary>
    /// Only the labels used by the selected scene kind need to be assigned, since the other
    /// per-scene methods never run.
    /// </summary>
    public enum ThisScene {StartScene,WorldsScene,ShopScene,CollectionScene,World,Level };
    public ThisScene scene;
    [Header("StartScene")]
    public TextMeshProUGUI start;

    [Header("World")]
    public TextMeshProUGUI worldTitle;

    [Header("Buttons")]
    public TextMeshProUGUI shop;
    public TextMeshProUGUI collection;
    public TextMeshProUGUI optionsButton;

    [Header("PanelOptions")]
    public TextMeshProUGUI optionsTitle;
    public TextMeshProUGUI soundButton;
    public TextMeshProUGUI soundTitle;
    public TextMeshProUGUI music;
    public TextMeshProUGUI tutorialButton;
    public TextMeshProUGUI tutorialTitle;
    public TextMeshProUGUI languagesButton;
    public TextMeshProUGUI languagesTitle;
    public TextMeshProUGUI credits;
    public TextMeshProUGUI exit;

    [Header("Winner/GameOver")]
    public TextMeshProUGUI winner;
    public TextMeshProUGUI gameOver;

    [Header("RewardAnimal")]
    public TextMeshProUGUI presentAnimal;
    public TextMeshProUGUI unlockedAnimal;

    [Header("Levels")]
    public TextMeshProUGUI[] titleMission;
    public GameObject panelIni;
    public GameObject panelMission;

    private void Awake()
    {
        changeLanguage = this;
    }
    private void Start()
    {
        // StartScene text is only set by an explicit ResetLanguage or StartSceneLanguage call,
        // while every other scene applies the current language on its first frame.
        if (scene != ThisScene.StartScene)
        {
            ResetLanguage();
        }
    }
    public void StartSceneLanguage ()
    {
        start.text = ManagerLanguage.managerLanguage.buttons[0];
    }
    public void WorldsSceneLanguage ()
    {
        // Index 0 of worlds is the screen title, and the world buttons use the later entries.
        worldTitle.text = ManagerLanguage.managerLanguage.worlds[0];
        // Requires a ManagerWorld component on this same object; otherwise GetComponent returns
        // null and the call throws.
        gameObject.GetComponent<ManagerWorld>().SetTextWorld();
        shop.text = ManagerLanguage.managerLanguage.buttons[1];
        collection.text = ManagerLanguage.managerLanguage.buttons[2];
        optionsButton.text = ManagerLanguage.managerLanguage.buttons[3];
        PanelOptionsLanguage();
    }
    public void ShopSceneLanguage ()
    {
        shop.text = ManagerLanguage.managerLanguage.buttons[1];
        collection.text = ManagerLanguage.managerLanguage.buttons[2];
        optionsButton.text = ManagerLanguage.managerLanguage.buttons[3];
        PanelOptionsLanguage();
        ManagerShop.managerShop.UpdateTextAnimals();
    }
    public void CollectionSceneLanguage()
    {
        shop.text = ManagerLanguage.managerLanguage.buttons[1];
        collection.text = ManagerLanguage.managerLanguage.buttons[2];
        optionsButton.text = ManagerLanguage.managerLanguage.buttons[3];
        PanelOptionsLanguage();
        ManagerCollection.managerCollection.UpdateTextAnimals();
    }

    public void WorldLanguage()
    {
        // The world string carries a {0} placeholder that becomes a space here and a line break in
        // LevelLanguage, so a format like "A{0}B" reads "A B" here and splits over two lines in a
        // level.
        worldTitle.text = string.Format(ManagerLanguage.managerLanguage.worlds[ManagerScenes.managerScenes.numWorld]," ");
    }
    public void LevelLanguage()
    {
        worldTitle.text = string.Format(ManagerLanguage.managerLanguage.worlds[ManagerScenes.managerScenes.numWorld], Environment.NewLine);

        // winnerORgameover holds the win text at 0 and the game over text at 1, and rewardAnimal
        // likewise has two entries.
        winner.text = ManagerLanguage.managerLanguage.winnerORgameover[0];
        gameOver.text = ManagerLanguage.managerLanguage.winnerORgameover[1];

        presentAnimal.text = ManagerLanguage.managerLanguage.rewardAnimal[0];
        unlockedAnimal.text = ManagerLanguage.managerLanguage.rewardAnimal[1];

        PanelOptionsLanguage();
        // Both mission panels rebuild their challenge text, so each needs a PanelMission
        // component.
        panelIni.GetComponent<PanelMission>().InsertChallenge();
        panelMission.GetComponent<PanelMission>().InsertChallenge();
    }

    /// <summary>
    /// Buttons indices: 3 options, 4 sound, 5 music, 6 tutorial, 7 languages, 8 credits, 9 exit;
    /// each button and its panel title share one string.
    /// </summary>
    public void PanelOptionsLanguage()
    {
        optionsTitle.text = ManagerLanguage.managerLanguage.buttons[3];
        soundButton.text = ManagerLanguage.managerLanguage.buttons[4];
        soundTitle.text = ManagerLanguage.managerLanguage.buttons[4];
        music.text = ManagerLanguage.managerLanguage.buttons[5];
        tutorialButton.text = ManagerLanguage.managerLanguage.buttons[6];
        tutorialTitle.text = ManagerLanguage.managerLanguage.buttons[6];
        languagesButton.text = ManagerLanguage.managerLanguage.buttons[7];
        languagesTitle.text = ManagerLanguage.managerLanguage.buttons[7];
        credits.text = ManagerLanguage.managerLanguage.buttons[8];
        exit.text = ManagerLanguage.managerLanguage.buttons[9];
    }
    /// <summary>
    /// Exactly one branch runs, chosen by the inspector value of scene.
    /// </summary>
    public void ResetLanguage()
    {
        if (scene == ThisScene.StartScene)
        {
            StartSceneLanguage();
        }
        else if (scene == ThisScene.WorldsScene)
        {
            WorldsSceneLanguage();
        }
        else if (scene == ThisScene.ShopScene)
        {
            ShopSceneLanguage();
        }
        else if (scene == ThisScene.CollectionScene)
        {
            CollectionSceneLanguage();
        }
        else if (scene == ThisScene.World)
        {
            WorldLanguage();
        }
        else if (scene == ThisScene.Level)
        {
            LevelLanguage();
        }
    }
}
