using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// WorldsScene (the two world buttons, the options panel, the coin and gem counters, the daily gems
/// ad and the test button) and the maps World_01 and World_02, which share one layout.
/// </summary>
public static class WorldScenes
{
    /// <summary>
    /// This equals LevelScene's 20 levels per world, so a map has one button and one icon per level
    /// scene.
    /// </summary>
    public const int Levels = 20;
    /// <summary>
    /// The needStars array has one entry, the stars that unlock world 2.
    /// </summary>
    public const float World2Stars = 20f;

    public static ManagerWorld world;
    public static ManagerButtonsMain worldsButtons, mapButtons;
    public static Options options;
    public static RewardsController rewards;
    public static BotonDios dios;
    public static TextMeshProUGUI coins, gems;
    public static ManagerLevels levels;

    public static void Register()
    {
        EngineHost.RegisterScene("WorldsScene", BuildWorlds);
        EngineHost.RegisterScene("World_01", BuildMap);
        EngineHost.RegisterScene("World_02", BuildMap);
    }

    private static void BuildWorlds()
    {
        GameObject canvas = new GameObject("Canvas", typeof(ManagerWorld), typeof(ChangeLanguage), typeof(ManagerButtonsMain));
        world = canvas.GetComponent<ManagerWorld>();
        worldsButtons = canvas.GetComponent<ManagerButtonsMain>();
        ChangeLanguage language = canvas.GetComponent<ChangeLanguage>();
        language.scene = ChangeLanguage.ThisScene.WorldsScene;
        language.worldTitle = Ui.Text(canvas, "Title");

        // Children: 0 image, 1 lock, 2 frame, 3 cost (Button; child 1 text), 4 name; world 2 starts
        // locked.
        world.textStarsPlayer = Ui.Text(canvas, "TextStars");
        world.needStars = new float[] { World2Stars };
        world.buttonWorld = new GameObject[2];
        for (int i = 0; i < world.buttonWorld.Length; i++)
        {
            GameObject button = Ui.Add(canvas, "ButtonWorld_0" + (i + 1), typeof(Button));
            // Only world 1's button starts interactable. World 2 shows its lock and cost and hides
            // its name.
            button.GetComponent<Button>().interactable = i == 0;
            Ui.Add(button, "Image", typeof(Image));
            Ui.Add(button, "Lock", typeof(Image)).SetActive(i > 0);
            Ui.Add(button, "Frame", typeof(Image));
            GameObject cost = Ui.Add(button, "Cost", typeof(Button));
            Ui.Add(cost, "Star", typeof(Image));
            Ui.Text(cost, "Text");
            cost.SetActive(i > 0);
            Ui.Text(button, "Name").gameObject.SetActive(i == 0);
            world.buttonWorld[i] = button;
        }

        options = Options.Menu(canvas, language);
        (coins, gems) = Options.Counters(canvas);

        GameObject daily = Ui.Add(canvas, "DailyGems", typeof(RewardsController));
        rewards = daily.GetComponent<RewardsController>();
        rewards.numAd = 1;
        GameObject ad = Ui.Add(daily, "ButtonDailyGems");
        Ui.Add(ad, "Watch", typeof(Button));
        Ui.Text(Ui.Add(ad, "Wait"), "Text");
        // Entry 0 is the ad button and entry 1 is the daily gems panel, which starts hidden.
        rewards.ad01 = new GameObject[] { ad, Ui.Hidden(Ui.Add(daily, "PanelDailyGems")) };

        dios = Ui.Add(canvas, "BotonDios", typeof(Button), typeof(BotonDios)).GetComponent<BotonDios>();
    }

    // Button 0 starts open and the others locked; children: 0 icon, 1 lock with child 0 image,
    // 2 number, 3-5 stars with children 0 earned and 1 empty.
    private static void BuildMap()
    {
        GameObject canvas = new GameObject("Canvas", typeof(ManagerLevels), typeof(ChangeLanguage), typeof(ManagerButtonsMain));
        mapButtons = canvas.GetComponent<ManagerButtonsMain>();
        canvas.GetComponent<ChangeLanguage>().scene = ChangeLanguage.ThisScene.World;
        canvas.GetComponent<ChangeLanguage>().worldTitle = Ui.Text(canvas, "Title");

        levels = canvas.GetComponent<ManagerLevels>();
        levels.buttonsLevels = new GameObject[Levels];
        for (int i = 0; i < Levels; i++)
        {
            // The "d2" format names the buttons ButtonLevel_01 to ButtonLevel_20.
            GameObject button = Ui.Add(canvas, "ButtonLevel_" + (i + 1).ToString("d2"), typeof(Button));
            // Only level 1 starts open. The other buttons start with their lock showing.
            button.GetComponent<Button>().interactable = i == 0;
            Ui.Add(button, "Icon", typeof(Image));
            GameObject locked = Ui.Add(button, "Lock");
            Ui.Add(locked, "Image", typeof(Image));
            locked.SetActive(i > 0);
            Ui.Text(button, "Number");
            for (int s = 1; s <= 3; s++)
            {
                GameObject star = Ui.Add(button, "Star" + s);
                Ui.Hidden(Ui.Add(star, "Earned", typeof(Image)));
                Ui.Add(star, "Empty", typeof(Image));
            }
            levels.buttonsLevels[i] = button;
        }
        // Both worlds' icons are loaded, because one layout serves World_01 and World_02.
        levels.iconsLevelsWorld01 = Icons("level_01_");
        levels.iconsLevelsWorld01Locked = Icons("levelLocked_01_");
        levels.iconsLevelsWorld02 = Icons("level_02_");
        levels.iconsLevelsWorld02Locked = Icons("levelLocked_02_");
    }

    private static Sprite[] Icons(string prefix)
    {
        Sprite[] icons = new Sprite[Levels];
        for (int i = 0; i < Levels; i++)
        {
            // For example, prefix "level_01_" and i = 6 give "level_01_07".
            icons[i] = Assets.Sprite(prefix + (i + 1).ToString("d2"));
        }
        return icons;
    }
}
