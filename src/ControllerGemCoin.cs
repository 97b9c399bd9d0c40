/*
 * Picks which of the first two children to show on load: child 0 when this level's gem is not won
 * or the level has no stars, child 1 otherwise, with 1-based world and level turned into 0-based
 * indices.
 */
using UnityEngine;

public class ControllerGemCoin : MonoBehaviour
{
    void Awake()
    {
        if(ManagerPlayer.managerPlayer.gemsWon[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1, 0] == false || ManagerPlayer.managerPlayer.starsGeneral[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1] <= 0)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(1).gameObject.SetActive(true);
        }
    }
}
