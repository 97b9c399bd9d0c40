/*
 * Mirrors the player's coin and gem totals into two tagged text labels. Both totals are polled
 * every frame, but the labels are rewritten and ManagerApp.Guardar is called only when either
 * total differs from the cached copy.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class PanelCountPlayer : MonoBehaviour
{
    private TextMeshProUGUI textGems, textCoins;

    /// <summary>
    /// The cached copies start at 0. If both totals are also 0 on the first frame, nothing is
    /// written and the labels keep their initial text.
    /// </summary>
    private float coinsPlayer, gemsPlayer;

    // Start is called before the first frame update
    void Start()
    {
        textCoins = GameObject.FindGameObjectWithTag("TextCoins").GetComponent<TextMeshProUGUI>();
        textGems = GameObject.FindGameObjectWithTag("TextGems").GetComponent<TextMeshProUGUI>();
    }

    // Update is called once per frame
    void Update()
    {
        ResetCoinsGems();
    }

    //Resetear Monedas y Gemas
    public void ResetCoinsGems()
    {
        if (ManagerPlayer.managerPlayer.coinsPlayer != coinsPlayer || ManagerPlayer.managerPlayer.gemsPlayer != gemsPlayer)
        {
            coinsPlayer = ManagerPlayer.managerPlayer.coinsPlayer;
            gemsPlayer = ManagerPlayer.managerPlayer.gemsPlayer;

            textCoins.text = coinsPlayer.ToString();
            textGems.text = gemsPlayer.ToString();

            // The save runs once per detected change, not once per frame.
            ManagerApp.managerApp.Guardar();

        }

    }
}
