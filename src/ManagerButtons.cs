/*
 * Handles the in-level buttons: pause, options, skipping the intro, calibration, retry, next level
 * and return to the world map. Pausing sets Time.timeScale and toggles the MovementTarget on the
 * PlataformTarget object, with music ducked through ManagerAudio. Update hides the pause button
 * while the win or game-over panel is showing. Level scene names are built from numWorld and
 * numLevel in ManagerScenes; for example, world 1, level 5 gives Level_01_005.
 */
using UnityEngine;

public class ManagerButtons : MonoBehaviour
{
    //Main Scene References
    GameObject[] balls;

    GameObject plataformTarget;

    public GameObject buttonPause;

    [Header("PANELES CANVAS")]
    public GameObject panelIni;
    public GameObject panelPause, panelMission, panelWin, panelGameOver, panelOptions;

    private void Start()
    {
        // Looked up once here for Calibrate; PauseTime searches again on each call.
        plataformTarget = GameObject.FindGameObjectWithTag("PlataformTarget");
        panelIni.SetActive(false);
    }

    private void Update()
    {
        if (panelWin.activeInHierarchy || panelGameOver.activeInHierarchy)
        {
            buttonPause.gameObject.SetActive(false);
        }
        else
        {
            buttonPause.gameObject.SetActive(true);
        }
    }

    public void Skip()
    {
        // Searched at call time, so balls spawned after Start are included.
        balls = GameObject.FindGameObjectsWithTag("Ball");

        for (int i = 0; i < balls.Length; i++)
        {
            balls[i].GetComponent<EffectBall>().Skip();
        }

        StartPanelIni();
    }

    public void StartPanelIni()
    {
        StartCoroutine(PanelIni());
    }

    /// <summary>
    /// Shows the intro panel for 2 s, then marks the mission ready. The wait uses scaled time, so
    /// pausing during it delays readiness.
    /// </summary>
    private System.Collections.IEnumerator PanelIni()
    {
        panelIni.SetActive(true);
        ManagerAudio.managerAudio.StartSound("popup");
        yield return new WaitForSeconds(2f);
        panelIni.SetActive(false);
        ManagerMission.managerMission.ready = true;
    }

    public void Calibrate()
    {
        plataformTarget.GetComponent<MovementTarget>().Calibrate();
    }

    public void PauseScene()
    {
        // The panel is toggled first, so the branch below sees its new state: pause button child 0
        // shows while paused and child 1 while running.
        panelPause.SetActive(!panelPause.activeInHierarchy);

        if (panelPause.activeInHierarchy)
        {
            buttonPause.transform.GetChild(0).gameObject.SetActive(true);
            buttonPause.transform.GetChild(1).gameObject.SetActive(false);
            // Music drops to -23 unless its saved level is already -24 or lower.
            ManagerAudio.managerAudio.DuckMusicVolume(-23f);
        }
        else
        {
            buttonPause.transform.GetChild(0).gameObject.SetActive(false);
            buttonPause.transform.GetChild(1).gameObject.SetActive(true);
            ManagerAudio.managerAudio.RevertVolume();
        }

        PauseTime();
    }

    /// <summary>
    /// Switches between full stop and normal speed, plays back on pause and generico on resume, and
    /// flips MovementTarget's enabled state each time.
    /// </summary>
    public void PauseTime()
    {
        if (Time.timeScale == 0)
        {
            ManagerAudio.managerAudio.StartSound("generico");
            Time.timeScale = 1f;
        }
        else
        {
            ManagerAudio.managerAudio.StartSound("back");
            Time.timeScale = 0f;
        }

        GameObject.FindGameObjectWithTag("PlataformTarget").GetComponent<MovementTarget>().enabled = GameObject.FindGameObjectWithTag("PlataformTarget").GetComponent<MovementTarget>().enabled ? false : true;
    }

    public void Options()
    {
        ManagerAudio.managerAudio.StartSound("aceptar");
        panelOptions.SetActive(!panelOptions.activeInHierarchy);
    }

    /// <summary>
    /// At or past numLevelMax this returns to the worlds scene. Otherwise it advances numLevel and
    /// loads that level, showing a loaded interstitial first with time stopped. For example, world
    /// 2, level 4 loads Level_02_005.
    /// </summary>
    public void NextLevel()
    {
        if (ManagerScenes.managerScenes.numLevel >= ManagerPlayer.managerPlayer.numLevelMax)
        {
            ManagerScenes.managerScenes.ChargeScene("WorldsScene");
        }
        else
        {
            ManagerScenes.managerScenes.numLevel += 1;

            if (ManagerAds.managerAds.interstitial.IsLoaded())
            {
                ManagerAds.managerAds.interstitial.Show();
                Time.timeScale = 0;
                ManagerScenes.managerScenes.ChargeScene("Level_" + string.Format("{00:d2}", ManagerScenes.managerScenes.numWorld) + "_" + string.Format("{00:d3}", ManagerScenes.managerScenes.numLevel));
            }
            else
            {
                ManagerScenes.managerScenes.ChargeScene("Level_" + string.Format("{00:d2}", ManagerScenes.managerScenes.numWorld) + "_" + string.Format("{00:d3}", ManagerScenes.managerScenes.numLevel));
            }
        }
    }

    /// <summary>
    /// Reloads the current level and restores normal speed if a pause or an interstitial stopped
    /// time.
    /// </summary>
    public void ResetScene()
    {
        ManagerAudio.managerAudio.StartSound("generico");
        ManagerScenes.managerScenes.ChargeScene("Level_" + string.Format("{00:d2}", ManagerScenes.managerScenes.numWorld) + "_" + string.Format("{00:d3}", ManagerScenes.managerScenes.numLevel));

        if (Time.timeScale == 0)
        {
            Time.timeScale = 1f;
        }
    }

    public void ChargeMain()
    {
        ManagerAudio.managerAudio.StartSound("generico");
        // Goes to the current world's map; for example, numWorld 3 loads World_03.
        ManagerScenes.managerScenes.ChargeScene("World_" + string.Format("{00:d2}", ManagerScenes.managerScenes.numWorld));
    }
}
