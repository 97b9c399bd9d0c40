/*
 * Builds the forty level scenes, which share one layout and differ only in mission values derived
 * from the world and level numbers. Register hands EngineHost one delegate per scene, and each
 * delegate calls Build with its own pair. Build makes the board with its pickups, then Objects
 * fills the board with hazards, then come the camera and the managers. Last comes the canvas,
 * whose panels are wired into ManagerButtons, ChangeLanguage, PanelWin and the reward and ad
 * managers. The static fields are reassigned by every Build, so they refer to the objects of the
 * level built most recently.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level_01_001 to Level_02_020: one layout for all, with the mission values picked per level.
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// Two worlds of twenty levels give 2 × 20 = 40 registered scene names.
    /// </summary>
    private const int Worlds = 2, Levels = 20;

    // Two coins a level, level 1's doubled by the ad, make 160 after seven levels: animal 3 costs 100.
    public const float CoinValue = 10f;

    /// <summary>
    /// These fields are overwritten on each Build, so after two builds they hold only the second
    /// level's objects.
    /// </summary>
    public static GameObject target, board, colliderPlataform, goal, gemCoin, cameraLevel, tutorials;
    public static GameObject[] coins, preBalls;
    public static GameObject spike01, spike02, bomb, teleport, movingPlatform, mill, rotatorY, rotatorZ, scroll;
    public static GameObject[] propellers, objectButtons;
    public static Animator door;
    public static ManagerButtons buttons;
    public static PanelWin win;

    /// <summary>
    /// Both numbers are zero-padded: Name(1, 7) gives "Level_01_007" and Name(2, 20) gives
    /// "Level_02_020".
    /// </summary>
    public static string Name(int world, int level)
    {
        return "Level_" + world.ToString("00") + "_" + level.ToString("000");
    }

    public static void Register()
    {
        for (int world = 1; world <= Worlds; world++)
        {
            for (int level = 1; level <= Levels; level++)
            {
                // The copies give each lambda its own pair. The for variables are shared across
                // iterations, so lambdas capturing them directly would all see world 3 and level
                // 21, the values left when the loops end.
                int w = world, l = level;
                EngineHost.RegisterScene(Name(w, l), () => Build(w, l));
            }
        }
    }

    private static void Build(int world, int level)
    {
        // The target carries the same string as name and tag and starts at (0, 5, 0), above the
        // board.
        target = Ui.Tagged(null, "PlataformTarget", "PlataformTarget", typeof(MovementTarget), typeof(MovimientoTeclado));
        target.transform.position = new Vector3(0, 5, 0);
        // Everything parented to the board below is placed with local positions relative to it.
        board = Ui.Add(null, "Plataform", typeof(RotationPlataform));
        colliderPlataform = Ui.Tagged(board, "ColliderPlataform", "ColliderPlataform", typeof(Collider));
        goal = Ui.Tagged(board, "ColliderGoal", "ColliderGoal", typeof(Collider));
        goal.transform.localPosition = new Vector3(4, 0, 4);
        coins = new GameObject[3];
        // The coins land at local x = i - 1, so at -1, 0 and 1, all at z 2.
        for (int i = 0; i < coins.Length; i++)
        {
            coins[i] = Coin(board, "Coin" + (i + 1));
            coins[i].transform.localPosition = new Vector3(i - 1, 0, 2);
        }
        // Child 0 the gem, child 1 the coin that takes its place once the gem is won.
        gemCoin = Ui.Add(board, "GemCoin", typeof(ControllerGemCoin));
        gemCoin.transform.localPosition = new Vector3(-4, 0, 4);
        // The gem is tagged Gems and carries a value of 1; as the first Add under gemCoin it
        // becomes child 0.
        Ui.Tagged(gemCoin, "Gem", "Gems", typeof(GemsValue), typeof(Collider)).GetComponent<GemsValue>().value = 1;
        // The coin under gemCoin gets the same CoinValue and tag as the three board coins.
        Coin(gemCoin, "Coin");
        preBalls = new GameObject[2];
        for (int i = 0; i < preBalls.Length; i++)
        {
            // The tags become PreBall/PreBall1 and PreBall/PreBall2, and the positions x = 2i - 3
            // give -3 and -1 at y 1, z -3.
            preBalls[i] = Ui.Tagged(null, "PreBall" + (i + 1), "PreBall/PreBall" + (i + 1));
            preBalls[i].transform.position = new Vector3(2 * i - 3, 1, -3);
            // Each pre-ball gets a CanvasLife child holding a life slider.
            Ui.Add(Ui.Add(preBalls[i], "CanvasLife"), "SliderLife", typeof(Slider));
        }
        // Objects parents everything to board, so it has to run after board is assigned.
        Objects();
        cameraLevel = Ui.Add(null, "Main Camera", typeof(CameraMovement));
        cameraLevel.transform.position = new Vector3(0, 10, -8);

        GameObject managers = new GameObject("ManagerLevel", typeof(ManagerMission), typeof(ManagerAnimalSelection),
            typeof(ControllerTutorials), typeof(ManagerRewardAnimal), typeof(RewardsController));
        // The missions go round the five types, world 1's first levels show the five tutorials and
        // world 2 plays two balls.
        ManagerMission mission = managers.GetComponent<ManagerMission>();
        // The mission type cycles 1 to 5. Level 1 gives 1, level 5 gives 5, level 6 gives 1 again
        // and level 20 gives 5.
        mission.tipMission = (level - 1) % 5 + 1;
        // Only world 1 levels 1 to 5 get a tutorial, numbered as the level. World 1 level 3 shows
        // tutorial 3, while world 2 level 3 gets 0.
        mission.numTuto = world == 1 && level <= StartScenes.Tutorials ? level : 0;
        // Both ball counts equal the world number: 1 in world 1 and 2 in world 2, whatever the
        // level.
        mission.ballsInScene = world;
        mission.needBalls = world;
        mission.needCoins = 2;
        mission.needTime = 60;
        mission.multiplyTime = 1.5f;

        // The canvas holds ManagerButtons and ChangeLanguage, and the panels built below are
        // handed to one or both of them.
        GameObject canvas = new GameObject("CanvasLevel", typeof(ManagerButtons), typeof(ChangeLanguage));
        buttons = canvas.GetComponent<ManagerButtons>();
        ChangeLanguage language = canvas.GetComponent<ChangeLanguage>();
        language.scene = ChangeLanguage.ThisScene.Level;
        buttons.buttonPause = Ui.Add(canvas, "ButtonPause", typeof(Button));
        // ButtonPause gets a hidden Play child first and a visible Pause child second.
        Ui.Hidden(Ui.Add(buttons.buttonPause, "Play"));
        Ui.Add(buttons.buttonPause, "Pause");
        // The same Mission helper builds PanelIni on the canvas and PanelMission inside
        // PanelPause, so both share one layout; ChangeLanguage receives both.
        buttons.panelIni = Mission(canvas, "PanelIni");
        buttons.panelPause = Ui.Hidden(Ui.Add(canvas, "PanelPause"));
        language.worldTitle = Ui.Text(buttons.panelPause, "WorldTitle");
        buttons.panelMission = Mission(buttons.panelPause, "PanelMission");
        language.panelIni = buttons.panelIni;
        language.panelMission = buttons.panelMission;

        // The panel and its texts are tagged TextClock, TextCoinsLevels and TextGemsLevels. These
        // tags differ from the TextCoins and TextGems tags that Options.Counters uses on the menu
        // screens.
        GameObject game = Ui.Tagged(canvas, "PanelGame", "Panel/Game");
        Ui.Tagged(game, "TextClock", "TextClock", typeof(TextMeshProUGUI));
        Ui.Tagged(game, "TextCoins", "TextCoinsLevels", typeof(TextMeshProUGUI));
        Ui.Tagged(game, "TextGems", "TextGemsLevels", typeof(TextMeshProUGUI));

        // Child 0 blocks the buttons while counting, child 1 holds the reward panels and child 2
        // the results, with the coin doubling ad button as child 10.
        win = Ui.Tagged(canvas, "PanelWin", "Panel/Win", typeof(PanelWin), typeof(Animator)).GetComponent<PanelWin>();
        // Both win animations are one second long and both are given EndAnim, unlike the black
        // panel's Open state below.
        EngineHost.AddState(win.GetComponent<Animator>(), "Single", 1f, "EndAnim");
        EngineHost.AddState(win.GetComponent<Animator>(), "Reward", 1f, "EndAnim");
        // The call order fixes the child indices named above: PanelSecurity, then Rewards, then
        // Results. Inserting an Add before them would shift those indices.
        win.panelSecurity = Ui.Add(win.gameObject, "PanelSecurity");
        GameObject rewards = Ui.Add(win.gameObject, "Rewards");
        ManagerRewardAnimal reward = managers.GetComponent<ManagerRewardAnimal>();
        // The reward panels start hidden, and their title texts reach ChangeLanguage through the
        // out parameters.
        reward.panelPresentAnimal = Reward(rewards, "PanelPresentAnimal", out language.presentAnimal);
        reward.panelUnlockedAnimal = Reward(rewards, "PanelUnlockedAnimal", out language.unlockedAnimal);
        GameObject results = Ui.Add(win.gameObject, "Results");
        language.winner = Ui.Text(results, "Winner");
        win.stars = new GameObject[3];
        for (int i = 0; i < win.stars.Length; i++)
        {
            // Each result star has a visible Empty child first and a hidden Earned child second.
            // That is the reverse of the mission stars' order.
            win.stars[i] = Ui.Add(results, "Star" + (i + 1));
            Ui.Add(win.stars[i], "Empty");
            Ui.Hidden(Ui.Add(win.stars[i], "Earned"));
        }
        win.textCoins = Ui.Text(results, "TextCoins");
        win.textGems = Ui.Text(results, "TextGems");
        win.coinAnim = Ui.Hidden(Ui.Add(results, "CoinAnim", typeof(Animator)));
        win.gemAnim = Ui.Hidden(Ui.Add(results, "GemAnim", typeof(Animator)));
        Ui.Add(results, "ButtonMap", typeof(Button));
        Ui.Add(results, "ButtonNext", typeof(Button));
        // Counting the children of Results gives Winner 0, the stars 1 to 3, TextCoins 4, TextGems
        // 5, CoinAnim 6, GemAnim 7, ButtonMap 8 and ButtonNext 9. ButtonAd therefore lands at
        // index 10, and any Add inserted above it moves it off that index.
        Ui.Hidden(Ui.Add(results, "ButtonAd", typeof(Button)));
        RewardsController ads = managers.GetComponent<RewardsController>();
        // The ad manager is given number 2 and the win panel as ad02.
        ads.numAd = 2;
        ads.ad02 = win.gameObject;

        GameObject gameOver = Ui.Tagged(canvas, "PanelGameOver", "Panel/GameOver");
        language.gameOver = Ui.Text(gameOver, "GameOver");
        buttons.panelWin = win.gameObject;
        buttons.panelGameOver = gameOver;

        // Options.Build reads Assets.sfxGroups and Assets.musicGroup, so Assets.Make must have run
        // before any level is built. Scenes.Register does this first.
        Options options = Options.Build(canvas);
        options.Labels(language);
        buttons.panelOptions = options.buttons.panelOption;
        // The Panel/Tutorials object that Options creates under this canvas is kept in the static
        // tutorials field.
        tutorials = options.tutorials;

        // The black panel is added last, with a half-second Open state and a reference back to
        // this canvas.
        GameObject black = Ui.Add(canvas, "PanelsBlack", typeof(PanelsBlackAnimation), typeof(Animator));
        black.GetComponent<PanelsBlackAnimation>().canvasLevel = canvas;
        EngineHost.AddState(black.GetComponent<Animator>(), "Open", 0.5f);
    }

    // One of each level object on the board.
    private static void Objects()
    {
        spike01 = Ui.Tagged(board, "Spike01", "Spike01", typeof(DamageSpike), typeof(Collider));
        // Spike01 deals 1 damage and stays still, while Spike02 patrols.
        spike01.GetComponent<DamageSpike>().damage = 1;
        spike02 = Ui.Tagged(board, "Spike02", "Spike02", typeof(ComportamientoPatron), typeof(Collider));
        // Spike02 moves along x = 2 between z -2 and z 2.
        Patrol(spike02, new Vector3(2, 0, -2), new Vector3(2, 0, 2));
        bomb = Ui.Add(board, "ExplosiveBomb", typeof(ExplosiveBomb), typeof(Collider));
        bomb.GetComponent<ExplosiveBomb>().damage = 1;
        // The bomb deals 1 damage with a time of 3.
        bomb.GetComponent<ExplosiveBomb>().time = 3;
        // The name picks the launch's sound.
        string[] names = { "PropellerHole", "PropellerTurbo", "Rebote" };
        propellers = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // All three share force 5 and time 2; they differ only in name.
            propellers[i] = Ui.Add(board, names[i], typeof(PropellerHole), typeof(Collider));
            propellers[i].GetComponent<PropellerHole>().force = 5;
            propellers[i].GetComponent<PropellerHole>().time = 2;
        }
        teleport = Ui.Add(board, "PuntoTeletransporte", typeof(PuntoTeletransporte), typeof(Collider));
        // The destination is a board child created here and placed at local (5, 0, -5).
        teleport.GetComponent<PuntoTeletransporte>().destino = Ui.Add(board, "PuntoDestino").transform;
        teleport.GetComponent<PuntoTeletransporte>().destino.localPosition = new Vector3(5, 0, -5);
        movingPlatform = Ui.Add(board, "PlataformaMovil", typeof(MovimientoPlataforma), typeof(ComportamientoPatron), typeof(Collider));
        // The moving platform patrols along x = -5 from z 0 to z 4.
        Patrol(movingPlatform, new Vector3(-5, 0, 0), new Vector3(-5, 0, 4));
        door = Ui.Add(board, "Door", typeof(Animator)).GetComponent<Animator>();
        mill = Ui.Add(board, "Molino", typeof(RotateMolino));
        objectButtons = new GameObject[3];
        for (int i = 0; i < objectButtons.Length; i++)
        {
            // The buttons get numFunction 1, 2 and 3. All three drive the same door animator and
            // mill, with a waitTime of 1.
            objectButtons[i] = Ui.Add(board, "ObjectButton" + (i + 1), typeof(ObjectButton), typeof(Animator), typeof(Collider));
            ObjectButton button = objectButtons[i].GetComponent<ObjectButton>();
            button.numFunction = i + 1;
            button.animObject = door;
            button.molino = mill;
            button.waitTime = 1;
        }
        rotatorY = Ui.Add(board, "RotateObjectY", typeof(RotateObjectY));
        rotatorZ = Ui.Add(board, "RotateObjectZ", typeof(RotateObjectZ));
        scroll = Ui.Add(board, "Scroll", typeof(Scroll), typeof(Renderer));
        // The scrolling surface uses a velocidad of 0.5.
        scroll.GetComponent<Scroll>().velocidad = 0.5f;
    }

    // Two waypoints at speed 2, the object starting at the first.
    private static void Patrol(GameObject patrol, Vector3 from, Vector3 to)
    {
        ComportamientoPatron pattern = patrol.GetComponent<ComportamientoPatron>();
        // The waypoints are made board children and not children of the patrolling object, so they
        // do not move with it. They are named after it, for example Spike02Hito1.
        pattern.HitosPatronMovimiento = new[] { Ui.Add(board, patrol.name + "Hito1"), Ui.Add(board, patrol.name + "Hito2") };
        pattern.HitosPatronMovimiento[0].transform.localPosition = from;
        pattern.HitosPatronMovimiento[1].transform.localPosition = to;
        // Each waypoint gets a speed, so this array must stay the same length as the waypoint
        // array.
        pattern.VelocidadesPatronMovimiento = new[] { 2f, 2f };
        // The object begins at its first waypoint, so a patrol starts without a jump.
        patrol.transform.localPosition = from;
    }

    private static GameObject Coin(GameObject parent, string name)
    {
        // Every coin, on the board or under gemCoin, is tagged Coins and worth CoinValue.
        GameObject coin = Ui.Tagged(parent, name, "Coins", typeof(CoinsValue), typeof(Collider));
        coin.GetComponent<CoinsValue>().value = CoinValue;
        return coin;
    }

    // Title, level, and per challenge a star (children 0 earned, 1 empty), a text and an image per
    // challenge type (level, time, coins, balls).
    private static GameObject Mission(GameObject parent, string name)
    {
        // Mission writes to indices 0 to 2 of starChallenges, textChallenges and imgChallenges
        // without creating them. PanelMission must already hold arrays of at least three.
        PanelMission mission = Ui.Add(parent, name, typeof(PanelMission)).GetComponent<PanelMission>();
        mission.titleMission = Ui.Text(mission.gameObject, "TitleMission");
        mission.titleLevel = Ui.Text(mission.gameObject, "TitleLevel");
        for (int i = 0; i < 3; i++)
        {
            GameObject challenge = Ui.Add(mission.gameObject, "Challenge" + (i + 1));
            mission.starChallenges[i] = Ui.Add(challenge, "Star");
            // The mission star puts Earned before Empty, the reverse of the win panel's stars.
            Ui.Add(mission.starChallenges[i], "Earned");
            Ui.Add(mission.starChallenges[i], "Empty");
            mission.textChallenges[i] = Ui.Text(challenge, "Text").gameObject;
            mission.imgChallenges[i] = Ui.Add(challenge, "Images");
            foreach (string type in new[] { "Level", "Time", "Coins", "Balls" })
            {
                Ui.Add(mission.imgChallenges[i], type);
            }
        }
        return mission.gameObject;
    }

    // Children 0 title, 1 image, 2 name, 3 the button that unlocks once the counting ends.
    private static GameObject Reward(GameObject parent, string name, out TextMeshProUGUI title)
    {
        // Each reward panel starts hidden, and only its title is handed back to the caller.
        GameObject panel = Ui.Hidden(Ui.Add(parent, name, typeof(PanelRewardAnimal)));
        title = Ui.Text(panel, "Title");
        Ui.Add(panel, "Image", typeof(Image));
        Ui.Text(panel, "Name");
        Ui.Add(panel, "ButtonAccept", typeof(Button));
        return panel;
    }
}
