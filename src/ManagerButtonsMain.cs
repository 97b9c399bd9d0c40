/*
 * Menu buttons that store the chosen world or level in ManagerScenes and load its scene. Before a
 * level loads, an interstitial is shown with time stopped whenever one is loaded.
 */
using UnityEngine;

public class ManagerButtonsMain : MonoBehaviour
{
    public void ChargeWorld(int world)
    {
        ManagerAudio.managerAudio.StartSound("aceptar");
        ManagerScenes.managerScenes.numWorld = world;
        // For example, world 2 loads World_02; the world number is stored first, so later level
        // loads use it.
        ManagerScenes.managerScenes.ChargeScene("World_" + string.Format("{00:d2}", ManagerScenes.managerScenes.numWorld));
    }

    public void ChargeLevel(int level)
    {
        ManagerAudio.managerAudio.StartSound("aceptar");
        ManagerScenes.managerScenes.numLevel = level;

        // The level scene is requested in the same call as Show, while Time.timeScale is 0.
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
