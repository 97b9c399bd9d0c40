/*
 * Shows the player's star total on the world selection screen and sets each world button's title
 * and lock state from the stars each world needs.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class ManagerWorld : MonoBehaviour
{
    public GameObject[] buttonWorld;
    private float starsPlayer;
    /// <summary>
    /// needStars[i-1] is the cost of world button i; button 0 has no entry and is never gated.
    /// </summary>
    public float[] needStars;
    public TextMeshProUGUI textStarsPlayer;

    // Use this for initialization
    void Start()
    {
        starsPlayer = ManagerPlayer.managerPlayer.starsPlayer;
        textStarsPlayer.text = starsPlayer.ToString();
        SetTextWorld();
        SetStarsNeedWorld();
    }

    public void SetTextWorld ()
    {
        for (int i = 0; i < buttonWorld.Length ; i++)
        {
            // Button i takes worlds[i+1] because worlds[0] is the screen title, and {0} becomes a
            // line break.
            buttonWorld[i].transform.GetChild(4).GetComponent<TextMeshProUGUI>().text = string.Format(ManagerLanguage.managerLanguage.worlds[i+1],Environment.NewLine);
        }

    }
    private void SetStarsNeedWorld ()
    {
        for (int i = 1; i < buttonWorld.Length; i++)
        {
            if (ManagerPlayer.managerPlayer.worldEnabled[i])
            {
                OnEnableWorld(i);
            }
            else
            {
                buttonWorld[i].transform.GetChild(3).GetChild(1).GetComponent<TextMeshProUGUI>().text = needStars[i-1].ToString();
                // Example: with needStars[0] = 10 and 8 stars, button 1 shows 10 in red and its
                // unlock button is disabled; with 10 or more stars the unlock button is enabled.
                if (needStars[i-1] > starsPlayer)
                {
                    buttonWorld[i].transform.GetChild(3).GetChild(1).GetComponent<TextMeshProUGUI>().color = new Color(255, 0, 0);
                    buttonWorld[i].transform.GetChild(3).GetComponent<Button>().interactable = false;
                }
                else
                {
                    buttonWorld[i].transform.GetChild(3).GetChild(1).GetComponent<TextMeshProUGUI>().color = new Color(0, 0, 0);
                    buttonWorld[i].transform.GetChild(3).GetComponent<Button>().interactable = true;
                }
            }
        }
    }
    /// <summary>
    /// Acts only when the stars still cover the cost; it then records the world as enabled, enables
    /// the button, hides children 1 and 3 and shows the title on child 4.
    /// </summary>
    public void OnEnableWorld (int numButton)
    {
        if (starsPlayer >= needStars[numButton - 1])
        {
            ManagerPlayer.managerPlayer.worldEnabled[numButton] = true;
            buttonWorld[numButton].GetComponent<Button>().interactable = true;
            buttonWorld[numButton].transform.GetChild(1).gameObject.SetActive(false);
            buttonWorld[numButton].transform.GetChild(3).gameObject.SetActive(false);
            buttonWorld[numButton].transform.GetChild(4).gameObject.SetActive(true);
        }
    }
}
