/*
 * Builds the level-select buttons for the current world and keeps their challenge stars and lock
 * state in step with the player's saved progress. Awake sets each button's number and picks the
 * icon sprites from the arrays for world 1 or 2. Update then reads ManagerPlayer.starsChallenge
 * for ManagerScenes.numWorld every frame. It switches star icons on or off and unlocks the first
 * locked level whose previous level has any challenge completed. After one unlock, Update does
 * nothing more for the rest of the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ManagerLevels : MonoBehaviour
{
    public GameObject[] buttonsLevels;                    //Iconos que representan los niveles o mision

    public Sprite[] iconsLevelsWorld01;                //Iconos que representan los niveles o mision del mundo1
    public Sprite[] iconsLevelsWorld01Locked;          //Iconos que representan el candado de los niveles o mision del mundo1

    public Sprite[] iconsLevelsWorld02;                //Iconos que representan los niveles o mision del mundo2
    public Sprite[] iconsLevelsWorld02Locked;          //Iconos que representan el candado de los niveles o mision del mundo2

    private bool unlocked;

    //-----------------------------------------
    //Métodos
    //-----------------------------------------
    private void Awake()
    {
        SetInfoLevels();
    }

    private void Start()
    {
        unlocked = false;
    }

    private void Update()
    {
        if (!unlocked)
        {
            for (int i = 0; i < buttonsLevels.Length; i++)
            {
                // Children 3, 4 and 5 are the three challenge slots; in each, child 0 shows an
                // earned challenge and child 1 an unearned one. numWorld is 1-based, hence the -1.
                buttonsLevels[i].transform.GetChild(3).GetChild(1).gameObject.SetActive(!ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, i, 0]);
                buttonsLevels[i].transform.GetChild(4).GetChild(1).gameObject.SetActive(!ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, i, 1]);
                buttonsLevels[i].transform.GetChild(5).GetChild(1).gameObject.SetActive(!ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, i, 2]);
                buttonsLevels[i].transform.GetChild(3).GetChild(0).gameObject.SetActive(ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, i, 0]);
                buttonsLevels[i].transform.GetChild(4).GetChild(0).gameObject.SetActive(ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, i, 1]);
                buttonsLevels[i].transform.GetChild(5).GetChild(0).gameObject.SetActive(ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, i, 2]);


                // A locked button unlocks when level i-1 has at least one of its three challenges
                // done. This reads index i-1, so the first button must start interactable.
                if (!buttonsLevels[i].GetComponent<Button>().interactable)
                {
                    if (ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, i - 1, 0] 
                        || ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, i - 1, 1] 
                        || ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, i - 1, 2])
                    {
                        // Child 1 is the lock overlay, whose own child 0 received the locked
                        // sprite in SetImageLevels.
                        buttonsLevels[i].transform.GetChild(1).gameObject.SetActive(false);
                        buttonsLevels[i].GetComponent<Button>().interactable = true;
                        // Stops all work in Update, including star refreshes, so at most one level
                        // unlocks per scene load.
                        unlocked = true;
                    }
                    else
                    {
                        // Ends the loop at the first locked level that stays locked, so buttons
                        // after it are not refreshed in this frame.
                        i = buttonsLevels.Length;
                    }
                }
            }
        }
    }

    private void SetInfoLevels()
    {
        SetTextLevels();                             //Texto de los niveles o mision

        //Cada mundo tiene sus iconos
        if (ManagerScenes.managerScenes.numWorld == 1)
        {
            // Any world other than 1 or 2 keeps the sprites already on the buttons. Each sprite
            // array must have at least as many entries as there are buttons.
            SetImageLevels(iconsLevelsWorld01, iconsLevelsWorld01Locked);
        }
        else if (ManagerScenes.managerScenes.numWorld == 2)
        {
            SetImageLevels(iconsLevelsWorld02, iconsLevelsWorld02Locked);
        }
    }

    private void SetTextLevels()
    {
        for (int i = 0; i < buttonsLevels.Length; i++)
        {
            // Shows a two-digit level number: i = 0 gives "01", i = 11 gives "12".
            buttonsLevels[i].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().text = string.Format("{00:d2}", (i + 1));
        }
    }

    private void SetImageLevels(Sprite[] _iconsLevels, Sprite[] _iconsLevelsLocked)
    {
        for (int i = 0; i < buttonsLevels.Length; i++)
        {
            buttonsLevels[i].transform.GetChild(0).gameObject.GetComponent<Image>().sprite = _iconsLevels[i];
            buttonsLevels[i].transform.GetChild(1).GetChild(0).gameObject.GetComponent<Image>().sprite = _iconsLevelsLocked[i];
        }
    }
}
