/*
 * Builds the loading scene and the start scene. The loading scene holds only a slider shared with
 * LoadStartScene. The start scene creates the app, player, audio, scenes, language, animal,
 * tutorial and ads managers. It fills ManagerAudio with blank clips and the Assets mixer groups,
 * turns the animals table into ten ball prefabs, makes five tutorial prefabs and ends with a
 * canvas whose start label goes to ChangeLanguage. Clips, groups and sprites all come from Assets,
 * so Assets.Make must run before StartScene is built.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// LoadingScene, and StartScene with the managers that it makes and keeps, the animal and tutorial
/// prefabs (a close button, a text and a pager of two blank pages) and the title.
/// </summary>
public static class StartScenes
{
    /// <summary>
    /// This count sizes the tutorial prefabs here and the tutorial buttons in Options, and caps
    /// numTuto in LevelScene.
    /// </summary>
    public const int Tutorials = 5;

    // Prefab suffix, price in coins, price in gems (coins 0), habitat and game name of each animal.
    private static readonly (string name, float coins, float gems, int habitat, string game)[] animals =
    {
        ("01_Guepardo", 0, 0, 0, "Flash"),
        ("02_Gacela", 80, 0, 0, "Brinco"),
        ("03_Cebra", 100, 0, 0, "Rayas"),
        ("04_Leon", 0, 20, 0, "Melena"),
        ("05_Jira", 150, 0, 0, "Cuello"),
        ("06_Coco", 0, 30, 1, "Dientes"),
        ("07_Gorila", 200, 0, 2, "Puños"),
        ("08_Elefante", 0, 40, 0, "Trompa"),
        ("09_Lemur", 250, 0, 2, "Cola"),
        ("10_Flamenco", 0, 50, 1, "Rosi"),
    };

    /// <summary>
    /// Both fields stay static so they can be reached after the scene is built.
    /// </summary>
    public static Slider sliderLoad;
    public static TextMeshProUGUI startLabel;

    public static void Register()
    {
        EngineHost.RegisterScene("LoadingScene", BuildLoading);
        EngineHost.RegisterScene("StartScene", BuildStart);
    }

    private static void BuildLoading()
    {
        GameObject canvas = new GameObject("Canvas");
        // The same slider is kept in sliderLoad and handed to LoadStartScene.
        sliderLoad = Ui.Add(canvas, "SliderLoad", typeof(Slider)).GetComponent<Slider>();
        Ui.Add(canvas, "LoadStartScene", typeof(LoadStartScene)).GetComponent<LoadStartScene>().sliderLoad = sliderLoad;
    }

    private static void BuildStart()
    {
        // ManagerApp comes first, so its Start (Cargar) runs before ManagerLanguage's.
        new GameObject("ManagerApp", typeof(ManagerApp), typeof(ManagerPlayer));

        ManagerAudio audio = new GameObject("ManagerAudio", typeof(ManagerAudio)).GetComponent<ManagerAudio>();
        // Each animal gets five half-second clips, for example guepardo_0 to guepardo_4.
        audio.guepardo = Assets.Clips("guepardo", 5, 0.5f);
        audio.impala = Assets.Clips("impala", 5, 0.5f);
        audio.cebra = Assets.Clips("cebra", 5, 0.5f);
        audio.leon = Assets.Clips("leon", 5, 0.5f);
        audio.jirafa = Assets.Clips("jirafa", 5, 0.5f);
        audio.cocodrilo = Assets.Clips("cocodrilo", 5, 0.5f);
        audio.gorila = Assets.Clips("gorila", 5, 0.5f);
        audio.elefante = Assets.Clips("elefante", 5, 0.5f);
        audio.lemur = Assets.Clips("lemur", 5, 0.5f);
        audio.flamenco = Assets.Clips("flamenco", 5, 0.5f);
        audio.musicMenuClip = new AudioClip[10];
        for (int i = 0; i < audio.musicMenuClip.Length; i++)
        {
            // The ten clips are named after ManagerAudio.ClipsMusicMenu values 0 to 9, each 120
            // seconds long. A value with no named member would print as its number.
            audio.musicMenuClip[i] = new AudioClip(((ManagerAudio.ClipsMusicMenu)i).ToString(), 120f);
        }
        audio.musicMixer = Assets.musicGroup;
        audio.interfaceSounds = Assets.Clips("interface", 6, 0.3f);
        audio.interfaceMixer = Assets.interfaceGroup;
        // The sixteen effect clips go with the whole array of sixteen SFX groups.
        audio.soundEffects = Assets.Clips("sfx", 16, 0.5f);
        audio.sfxMixer = Assets.sfxGroups;
        audio.coinScale = Assets.Clips("coin", 5, 0.3f);
        audio.coinsMixer = Assets.coinsGroup;
        audio.starScale = Assets.Clips("star", 3, 0.3f);
        audio.starMixer = Assets.starGroup;

        ManagerScenes scenes = new GameObject("ManagerScenes", typeof(ManagerScenes)).GetComponent<ManagerScenes>();
        scenes.managerAudio = audio;
        scenes.musicMixer = Assets.musicGroup;

        new GameObject("ManagerLanguage", typeof(ManagerLanguage));

        // One half-second particle prefab is made here and shared by the EffectBall of all ten
        // animals.
        GameObject particles = EngineHost.MakePrefab(new GameObject("preParticles", typeof(ParticleSystem)));
        particles.GetComponent<ParticleSystem>().duration = 0.5f;
        ManagerAnimal manager = new GameObject("ManagerAnimal", typeof(ManagerAnimal)).GetComponent<ManagerAnimal>();
        manager.prefabsAnimals = new GameObject[animals.Length];
        for (int i = 0; i < animals.Length; i++)
        {
            manager.prefabsAnimals[i] = Animal(i, particles.GetComponent<ParticleSystem>());
        }

        ManagerTutorials tutorials = new GameObject("ManagerTutorials", typeof(ManagerTutorials)).GetComponent<ManagerTutorials>();
        tutorials.prefabsTutorials = new GameObject[Tutorials];
        for (int i = 0; i < Tutorials; i++)
        {
            GameObject tutorial = new GameObject("preTutorial_0" + (i + 1), typeof(FeaturesTutorials));
            // The tutorials are numbered 1 to 5, and their sprites are named buttonTuto_01 to
            // buttonTuto_05.
            tutorial.GetComponent<FeaturesTutorials>().numTuto = i + 1;
            tutorial.GetComponent<FeaturesTutorials>().buttonTuto = Assets.Sprite("buttonTuto_0" + (i + 1));
            Ui.Add(tutorial, "ButtonClose", typeof(Button));
            Ui.Text(tutorial, "Text");
            PanelScroll pager = Ui.Add(tutorial, "PanelScroll", typeof(PanelScroll)).GetComponent<PanelScroll>();
            pager.posAuxX = 800;
            pager.pages = new[] { Ui.Add(pager.gameObject, "Page_01"), Ui.Add(pager.gameObject, "Page_02") };
            // The pager buttons use Panel/Tutorials/ScrollBack and ScrollFord, tags that differ
            // from the shop's ButtonScroll ones.
            Ui.Tagged(tutorial, "ButtonBack", "Panel/Tutorials/ScrollBack", typeof(Button));
            Ui.Tagged(tutorial, "ButtonFord", "Panel/Tutorials/ScrollFord", typeof(Button));
            // All the children are added before MakePrefab is called on the tutorial.
            tutorials.prefabsTutorials[i] = EngineHost.MakePrefab(tutorial);
        }

        new GameObject("ManagerAds", typeof(ManagerAds));

        GameObject canvas = new GameObject("Canvas", typeof(ChangeLanguage));
        // The start label is kept static and handed to the canvas's ChangeLanguage.
        startLabel = Ui.Text(Ui.Add(canvas, "ButtonStart", typeof(Button)), "Text");
        canvas.GetComponent<ChangeLanguage>().scene = ChangeLanguage.ThisScene.StartScene;
        canvas.GetComponent<ChangeLanguage>().start = startLabel;
    }

    // Child 0 is the ball and child 1 the model, whose "Start" state is the greeting.
    private static GameObject Animal(int i, ParticleSystem particles)
    {
        // Prefab names follow the table, for example preBall_01_Guepardo, and every animal is
        // tagged Ball.
        GameObject animal = new GameObject("preBall_" + animals[i].name, typeof(FeaturesBall), typeof(LifeBall), typeof(EffectBall),
            typeof(CollisionBall), typeof(Collider), typeof(Rigidbody));
        animal.tag = "Ball";
        FeaturesBall features = animal.GetComponent<FeaturesBall>();
        // Only index 0 starts unlocked and obtained, matching its zero prices.
        features.unlocked = i == 0;
        features.obtained = i == 0;
        features.priceCoins = animals[i].coins;
        features.priceGems = animals[i].gems;
        features.numHabitat = animals[i].habitat;
        features.nameAnimalGame = animals[i].game;
        // The sprite names repeat the table suffix, for example collection_02_Gacela.
        // Assets.Sprite returns the same sprite whenever a name repeats.
        features.imgCollectionUnlocked = Assets.Sprite("collection_" + animals[i].name);
        features.imgCollectionLocked = Assets.Sprite("collectionLocked_" + animals[i].name);
        features.imgShopGray = Assets.Sprite("shopGray_" + animals[i].name);
        features.imgShopObtained = Assets.Sprite("shop_" + animals[i].name);
        // Every animal starts with a lifeMax of 3.
        animal.GetComponent<LifeBall>().lifeMax = 3;
        animal.GetComponent<EffectBall>().particles = particles;
        // Ball is added before Model, which gives the child indices named above.
        Ui.Add(animal, "Ball");
        Animator model = Ui.Add(animal, "Model", typeof(Animator)).GetComponent<Animator>();
        // The greeting state lasts one second.
        EngineHost.AddState(model, "Start", 1f);
        return EngineHost.MakePrefab(animal);
    }
}
