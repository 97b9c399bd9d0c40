/*
 * Runs one level from its start to a win or a loss and scores it. Awake and Start find the moving
 * target platform and the win, game-over and game panels by tag, then hide them. Each frame Update
 * asks ManagerAnimalSelection to load until its instantiate flag is set. After that it waits for
 * ready, then starts the clock and the platform. From then on it calls the mission method named by
 * tipMission every frame until end is set. A mission runs a clock while balls remain in play, then
 * chooses GameOver or Winner from bagBalls and its targets. Winner writes the stars and challenge
 * results into ManagerPlayer.
 */
using UnityEngine;
using TMPro;

public class ManagerMission : MonoBehaviour
{
    public static ManagerMission managerMission;

    private GameObject target;

    //-----------------------------------------
    //Elementos de tutorial
    //-----------------------------------------
    [Header("ELEMENTOS TUTORIAL")]
    public int numTuto;

    //-----------------------------------------
    //Elementos que hay en la pantalla (bolas)
    //-----------------------------------------
    [Header("ELEMENTOS MISION")]
    public float ballsInScene;
    /// <summary>
    /// Selects MissionN by name, so only 1 to 5 match a method; 0 disables scoring.
    /// </summary>
    public int tipMission;
    private string mission;

    //-----------------------------------------
    // Requisitos necesarios para completar el reto
    //-----------------------------------------
    [Header("REQUISITOS NECESARIOS")]
    public float needCoins;
    public float needTime;
    public float needBalls;
    public float multiplyTime;

    //-----------------------------------------
    //Paneles
    //-----------------------------------------
    private GameObject panelWin;
    private GameObject panelGameOver;
    private GameObject panelGame;               //Aqui es donde va el botón de pausa, el contador de moneda y el numero de gemas

    private TextMeshProUGUI textClock;         //Texto del reloj
    private TextMeshProUGUI textGemsLevels;    //Texto del numero de gemas
    private TextMeshProUGUI textCoinsLevels;   //Texto del numero de monedas

    [HideInInspector]
    public float bagBalls;
    [HideInInspector]
    public float bagTime;

    [HideInInspector]
    public float bagCoins;
    [HideInInspector]
    public float valueCoins;

    [HideInInspector]
    public float bagGems;
    [HideInInspector]
    public float valueGems;


    //Justificación de los 3 estados del juego
    [HideInInspector]
    public bool challenge1;
    [HideInInspector]
    public bool challenge2;
    [HideInInspector]
    public bool challenge3;

    [HideInInspector]
    public bool ready;
    /// <summary>
    /// go marks that the level has started, and end makes sure GameOver or Winner fires at most
    /// once.
    /// </summary>
    private bool go;
    private bool end;

    //-----------------------------------------
    //Elementos para salvar la información
    //-----------------------------------------
    [HideInInspector]
    public int stars;

    private float StartTime;    //Tiempo inicial
    private float min;
    private float sec;

    //-----------------------------------------
    //Metodos
    //-----------------------------------------
    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;    //La pantalla nunca se apaga

        managerMission = this;
        target = GameObject.FindGameObjectWithTag("PlataformTarget");
        // The platform stays still until ready is handled in Update.
        target.GetComponent<MovementTarget>().enabled = false;
    }

    private void Start()
    {
        //Obtenemos los paneles tanto de gameover como de win, asi como de panel de juego
        panelWin = GameObject.FindGameObjectWithTag("Panel/Win");
        // FindGameObjectWithTag only finds active objects, so the panels must be looked up before
        // they are hidden in the next lines.
        panelGameOver = GameObject.FindGameObjectWithTag("Panel/GameOver");
        panelGame = GameObject.FindGameObjectWithTag("Panel/Game");

        //Al inicio no queremos ver los paneles
        panelGameOver.SetActive(false);
        panelWin.SetActive(false);
        panelGame.SetActive(false);
    }

    private void Update()
    {
        //Inicio del nivel
        if (ManagerAnimalSelection.managerAnimalSelection.instantiate)
        {
            if (ready)
            {
                /*------- Paneles de juego-------*/
                panelGame.SetActive(true);

                // Looked up only after panelGame is active, because these texts are found by tag
                // and must be active to be found.
                textClock = GameObject.FindGameObjectWithTag("TextClock").GetComponent<TextMeshProUGUI>();

                textGemsLevels = GameObject.FindGameObjectWithTag("TextGemsLevels").GetComponent<TextMeshProUGUI>();
                textCoinsLevels = GameObject.FindGameObjectWithTag("TextCoinsLevels").GetComponent<TextMeshProUGUI>();

                go = true;
                target.GetComponent<MovementTarget>().enabled = true;
                // Clearing ready means this setup block runs once per level start.
                ready = false;
            }

            // Since go becomes true only after the text fields are found, AddCoinsAndGemsLevel
            // never runs before they are assigned.
            if (tipMission != 0 && !end && go)
            {
                mission = "Mission" + tipMission;
                Invoke(mission, 0);

                AddCoinsAndGemsLevel();
            }

            if (!go)
            {
                // Until go is set, the start time keeps moving forward, so the clocks count from
                // the frame the level starts.
                StartTime = Time.time;
            }
        }
        else
        {
            ManagerAnimalSelection.managerAnimalSelection.LoadAnimalsSelection();
        }        
    }

    //Mini reloj que lleva el tiempo de juego
    private void Chronometer()
    {
        if (!textClock.enabled)
        {
            textClock.enabled = true;
        }

        // Elapsed seconds since the start: 125.4 gives min 2 and sec 5, shown as "02:05".
        bagTime = Time.time - StartTime;
        min = (int)(bagTime / 60);
        sec = (int)(bagTime % 60);

        textClock.text = string.Format("{00:d2}:{01:d2}", (int)min, (int)sec);
    }

    //Mini reloj que va bajando
    private void CountDown()
    {
        if (!textClock.enabled)
        {
            textClock.enabled = true;
        }

        // Seconds left: with needTime 60 and 15.3 s elapsed, bagTime is 44.7, shown as "00:44". In
        // Mission3, bagTime therefore holds time remaining, not time spent.
        bagTime = needTime - (Time.time - StartTime);
        min = (int)(bagTime / 60);
        sec = (int)(bagTime % 60);

        textClock.text = string.Format("{00:d2}:{01:d2}", (int)min, (int)sec);

        textClock.color = new Color(255, 0, 0);

        // Running out of time ends the level even if balls remain; end then stops Update from
        // calling the mission again.
        if (bagTime <= 0 && !end)
        {
            GameOver();
            end = true;
        }

    }

    //Es cuando todas las bolas han salido de la escena
    private bool OutBalls()
    {
        // The level's outcome is decided only once ballsInScene drops to zero or below.
        if (ballsInScene <= 0)
        {
            return true;
        }

        return false;
    }

    //Sonido y panel de game over
    private void GameOver()
    {
        ManagerAudio.managerAudio.StartAnimalSound("jirafa", "caida_mala");

        // Flips the panel's current active state rather than forcing it on.
        panelGameOver.SetActive(!panelGameOver.activeInHierarchy);
        target.GetComponent<MovementTarget>().enabled = false;
    }

    private void Winner()
    {
        ManagerAudio.managerAudio.DuckMusicVolume(-23f);

        panelWin.SetActive(!panelWin.activeInHierarchy);
        panelWin.GetComponent<PanelWin>().isWin = true;

        target.GetComponent<MovementTarget>().enabled = false;

        // Runs after the mission has set stars and the challenge flags, so the saved values are
        // this run's results.
        SaveStars();
    }

    //----------Misiones---------
    private void Mission1()
    {
        // While balls remain, stars stays 0 and the chronometer runs. Once all balls are out: none
        // kept (bagBalls 0) loses; at least one kept wins with 1 star, plus 1 for finishing within
        // needTime and 1 for collecting at least needCoins.
        if (!OutBalls())
        {
            Chronometer();
            stars = 0;
        }
        else if (bagBalls == 0)
        {
            if (!end)
            {
                GameOver();
                end = true;
            }
        }
        else if (bagBalls >= 1)
        {
            stars = 1;
            challenge1 = true;

            if (bagTime <= needTime)
            {
                stars += 1;
                challenge2 = true;
            }

            if (bagCoins >= needCoins)
            {
                stars += 1;
                challenge3 = true;
            }

            if (!end)
            {
                Winner();
                end = true;
            }
        }
    }

    /// <summary>
    /// Like Mission1, except the third star needs at least needBalls balls instead of a coin
    /// target.
    /// </summary>
    private void Mission2()
    {
        if (!OutBalls())
        {
            Chronometer();
            stars = 0;
        }
        else if (bagBalls == 0)
        {
            if (!end)
            {
                GameOver();
                end = true;
            }
        }
        else if (bagBalls >= 1)
        {
            stars = 1;
            challenge1 = true;

            if (bagTime <= needTime)
            {
                stars += 1;
                challenge2 = true;
            }

            if (bagBalls >= needBalls)
            {
                stars += 1;
                challenge3 = true;
            }

            if (!end)
            {
                Winner();
                end = true;
            }
        }
    }

    /// <summary>
    /// Uses the countdown clock. The second star needs coins at or below needCoins, and the third
    /// needs at least needBalls balls.
    /// </summary>
    private void Mission3()
    {
        if (!OutBalls())
        {
            CountDown();
            stars = 0;
        }
        else if (bagBalls == 0)
        {
            if (!end)
            {
                GameOver();
                end = true;
            }
        }
        else if (bagBalls >= 1)
        {
            stars = 1;
            challenge1 = true;

            if (bagCoins <= needCoins)
            {
                stars += 1;
                challenge2 = true;
            }

            if (bagBalls >= needBalls)
            {
                stars += 1;
                challenge3 = true;
            }

            if (!end)
            {
                Winner();
                end = true;
            }
        }
    }

    /// <summary>
    /// Same scoring as Mission3, but with the counting-up chronometer, so the level has no time
    /// limit.
    /// </summary>
    private void Mission4()
    {
        if (!OutBalls())
        {
            Chronometer();
            stars = 0;
        }
        else if (bagBalls == 0)
        {
            if (!end)
            {
                GameOver();
                end = true;
            }
        }
        else if (bagBalls >= 1)
        {
            stars = 1;
            challenge1 = true;

            if (bagCoins <= needCoins)
            {
                stars += 1;
                challenge2 = true;
            }

            if (bagBalls >= needBalls)
            {
                stars += 1;
                challenge3 = true;
            }

            if (!end)
            {
                Winner();
                end = true;
            }
        }
    }

    private void Mission5()
    {
        if (!OutBalls())
        {
            Chronometer();
            stars = 0;
        }
        else if (bagBalls == 0)
        {
            if (!end)
            {
                GameOver();
                end = true;
            }
        }
        else if (bagBalls >= 1)
        {
            stars = 1;
            challenge1 = true;

            // Stars are set outright, not added. With needTime 30 and multiplyTime 1.5: 40 s gives
            // 2 stars, 25 s gives 3, and 50 s gives 1.
            if (bagTime <= needTime * multiplyTime)
            {
                stars = 2;
                challenge2 = true;
            }

            if (bagTime <= needTime)
            {
                stars = 3;
                challenge3 = true;
            }


            if (!end)
            {
                Winner();
                end = true;
            }
        }
    }
    //---------------------------

    private void SaveStars()
    {
        // Replaces this level's old best in the running total. A best of 1 and a new result of 3
        // adds 2 to starsPlayer, and a lower result changes nothing. numWorld and numLevel are
        // 1-based.
        if (ManagerPlayer.managerPlayer.starsGeneral[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1] < stars)
        {
            ManagerPlayer.managerPlayer.starsPlayer -= ManagerPlayer.managerPlayer.starsGeneral[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1];
            ManagerPlayer.managerPlayer.starsPlayer += stars;
        }

        if (ManagerPlayer.managerPlayer.starsGeneral[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1] < stars)
        {
            ManagerPlayer.managerPlayer.starsGeneral[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1] = stars;
        }

        // A challenge already marked done stays done; only unfinished ones take this run's result.
        if (!ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1, 0])
        {
            ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1, 0] = challenge1;
        }

        if (!ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1, 1])
        {
            ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1, 1] = challenge2;
        }

        if (!ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1, 2])
        {
            ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1, 2] = challenge3;
        }
    }

    private void AddCoinsAndGemsLevel()
    {
        // The texts show valueCoins and valueGems; bagCoins, which the missions compare with
        // needCoins, is not displayed here.
        textCoinsLevels.text = valueCoins.ToString();
        textGemsLevels.text = valueGems.ToString();
    }
}
