/*
 * Opens the shared buy panel for this shop item. The panel is found by tag in Awake, so it must be
 * active at that point. Buy records the item's numPos in the shop manager and copies the item's
 * sprite. It then picks coins or gems and the matching currency block, copies the price text into
 * that block and asks the shop manager to refresh the panel.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PanelBuy : MonoBehaviour
{
    private GameObject panelBuy;

    public int numPos;

    private int badge;

    void Awake()
    {
        panelBuy = GameObject.FindGameObjectWithTag("PanelBuy");
    }

    public void Buy()
    {
        ManagerShop.managerShop.numPos = numPos;

        panelBuy.gameObject.SetActive(true);

        panelBuy.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = gameObject.GetComponent<Image>().sprite;

        // The item's price child (child 3) decides the currency. An inactive second child means
        // coins, with badge 2 and the "aceptar" sound. An active one means gems, with badge 1.
        if (!gameObject.transform.GetChild(3).GetChild(1).gameObject.activeInHierarchy)
        {
            ManagerAudio.managerAudio.StartSound("aceptar");

            badge = 2;

            panelBuy.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
            panelBuy.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);


            //Identificamos los creditos
            ManagerShop.managerShop.isGems = false;

        }//Fin Coins

        else
        {
            badge = 1;
            panelBuy.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
            panelBuy.transform.GetChild(0).GetChild(1).gameObject.SetActive(true);

            //Identificamos las gemas
            ManagerShop.managerShop.isGems = true;
        }

        // badge, set in the branch above, picks which currency block of the panel receives the
        // item's price text.
        panelBuy.transform.GetChild(0).GetChild(badge).GetChild(1).GetComponent<TextMeshProUGUI>().text = gameObject.transform.GetChild(3).GetChild(0).GetComponent<TextMeshProUGUI>().text;




        ManagerShop.managerShop.UpdatePanelBuy();
    }






}
