/*
 * Mirrors each animal prefab's FeaturesBall data onto a shop button with the same index and runs
 * the buy confirmation panel. Each button shows one of three states: owned, locked, or purchasable
 * with a coin or gem price. numPos and isGems select the animal and the currency. UpdatePanelBuy
 * then checks affordability, and PanelBuyYes charges the player, marks the animal obtained, saves
 * and redraws the buttons.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ManagerShop : MonoBehaviour
{
    public static ManagerShop managerShop;
    /// <summary>
    /// Parallel to ManagerAnimal's prefabsAnimals and at least as long; child 0 is the owned image,
    /// child 2 the name label and child 3 the price group.
    /// </summary>
    public GameObject[] buttonsAnimals;
    private GameObject panelBuy;
    /// <summary>
    /// One-based: numPos 1 selects prefabsAnimals[0].
    /// </summary>
    [HideInInspector]
    public int numPos;
    /// <summary>
    /// True charges priceGems, false charges priceCoins.
    /// </summary>
    [HideInInspector]
    public bool isGems;


    private void Awake()
    {
        managerShop = this;
        // FindGameObjectWithTag only finds active objects, so the panel must be active when the
        // scene loads; Start hides it afterwards while the reference is kept.
        panelBuy = GameObject.FindGameObjectWithTag("PanelBuy");
    }
    private void Start()
    {
        panelBuy.gameObject.SetActive(false);
        UpdateImagesAnimals();
        UpdateTextAnimals();
        UpdateFeaturesAnimals();
    }

    #region Update Shop
    /// <summary>
    /// Public so the language refresh can rename the buttons; the names come from each prefab's
    /// nameAnimal.
    /// </summary>
    public void UpdateTextAnimals()
    {
        for (int i = 0; i < ManagerAnimal.managerAnimal.prefabsAnimals.Length; i++)
        {
            buttonsAnimals[i].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().text = (ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().nameAnimal);
        }
    }
    private void UpdateImagesAnimals()
    {
        for (int i = 0; i < ManagerAnimal.managerAnimal.prefabsAnimals.Length; i++)
        {
            // Every button's own image is the gray sprite, and the obtained sprite goes on child
            // 0, which the state pass shows only for owned animals.
            buttonsAnimals[i].GetComponent<Image>().sprite = ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().imgShopGray;
            buttonsAnimals[i].transform.GetChild(0).gameObject.GetComponent<Image>().sprite = (ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().imgShopObtained);
        }
    }
    private void UpdateFeaturesAnimals()
    {
        for (int i = 0; i < ManagerAnimal.managerAnimal.prefabsAnimals.Length; i++)
        {
            // Owned animals are also forced to unlocked so both flags agree, and their button is
            // disabled.
            if (ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().obtained)
            {
                ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().unlocked = true;
                buttonsAnimals[i].GetComponent<Button>().interactable = false;
                if (!buttonsAnimals[i].transform.GetChild(0).gameObject.activeInHierarchy)
                {
                    buttonsAnimals[i].transform.GetChild(0).gameObject.SetActive(true);
                }
                buttonsAnimals[i].transform.GetChild(1).gameObject.SetActive(false);
                buttonsAnimals[i].transform.GetChild(3).gameObject.SetActive(false);
            }

            else if (!ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().unlocked)
            {
                // Locked and not owned: the button is disabled and the owned image, name and price
                // are hidden, while child 1 keeps whatever state it had.
                buttonsAnimals[i].GetComponent<Button>().interactable = false;
                buttonsAnimals[i].transform.GetChild(0).gameObject.SetActive(false);
                buttonsAnimals[i].transform.GetChild(2).gameObject.SetActive(false);
                buttonsAnimals[i].transform.GetChild(3).gameObject.SetActive(false);
            }

            else
            {
                buttonsAnimals[i].GetComponent<Button>().interactable = true;
                buttonsAnimals[i].transform.GetChild(0).gameObject.SetActive(false);
                buttonsAnimals[i].transform.GetChild(1).gameObject.SetActive(false);
                if (!buttonsAnimals[i].transform.GetChild(3).gameObject.activeInHierarchy)
                {
                    buttonsAnimals[i].transform.GetChild(3).gameObject.SetActive(true);
                }

                // A coin price of zero or less means the animal sells for gems, so child 1 shows
                // with priceGems; for example, priceCoins 0 and priceGems 50 shows "50". Otherwise
                // child 2 shows with priceCoins.
                if (ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().priceCoins <= 0)
                {
                    buttonsAnimals[i].transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(true);
                    buttonsAnimals[i].transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(false);
                    buttonsAnimals[i].transform.GetChild(3).transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().priceGems.ToString();
                }

                else
                {
                    buttonsAnimals[i].transform.GetChild(3).transform.GetChild(1).gameObject.SetActive(false);
                    buttonsAnimals[i].transform.GetChild(3).transform.GetChild(2).gameObject.SetActive(true);
                    buttonsAnimals[i].transform.GetChild(3).transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().priceCoins.ToString();
                }

            }
        }
    }
    #endregion

    #region Panel Buy
    /// <summary>
    /// Must run after numPos and isGems are set; it only recolors the price label and enables or
    /// disables the confirm button (child 3) and does not write the price.
    /// </summary>
    public void UpdatePanelBuy()
    {
        if (isGems)
        {
            // Strict less-than, so a balance equal to the price is enough: 50 gems buy a 50-gem
            // animal.
            if (ManagerPlayer.managerPlayer.gemsPlayer < ManagerAnimal.managerAnimal.prefabsAnimals[numPos - 1].GetComponent<FeaturesBall>().priceGems)
            {
                panelBuy.transform.GetChild(0).GetChild(1).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(255, 0, 0);
                panelBuy.transform.GetChild(0).GetChild(3).gameObject.GetComponent<Button>().interactable = false;
            }
            else
            {
                panelBuy.transform.GetChild(0).GetChild(1).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(0, 0, 0);
                panelBuy.transform.GetChild(0).GetChild(3).gameObject.GetComponent<Button>().interactable = true;
            }
        }

        else
        {
            if (ManagerPlayer.managerPlayer.coinsPlayer < ManagerAnimal.managerAnimal.prefabsAnimals[numPos - 1].GetComponent<FeaturesBall>().priceCoins)
            {
                panelBuy.transform.GetChild(0).GetChild(2).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(255, 0, 0);
                panelBuy.transform.GetChild(0).GetChild(3).gameObject.GetComponent<Button>().interactable = false;
            }
            else
            {
                panelBuy.transform.GetChild(0).GetChild(2).GetChild(1).gameObject.GetComponent<TextMeshProUGUI>().color = new Color(0, 0, 0);
                panelBuy.transform.GetChild(0).GetChild(3).gameObject.GetComponent<Button>().interactable = true;
            }
        }
    }
    /// <summary>
    /// Does not recheck the balance, so it depends on UpdatePanelBuy having disabled the confirm
    /// button when funds are short.
    /// </summary>
    public void PanelBuyYes()
    {
        ManagerAudio.managerAudio.StartSound("aceptar");
        if (isGems)
        {
            ManagerPlayer.managerPlayer.gemsPlayer -= ManagerAnimal.managerAnimal.prefabsAnimals[numPos-1].GetComponent<FeaturesBall>().priceGems;
        }
        else
        {
            ManagerPlayer.managerPlayer.coinsPlayer -= ManagerAnimal.managerAnimal.prefabsAnimals[numPos-1].GetComponent<FeaturesBall>().priceCoins;
        }
        // The animal is marked obtained before saving and redrawing, so its button switches to the
        // owned state and the change is stored.
        ManagerAnimal.managerAnimal.prefabsAnimals[numPos -1].GetComponent<FeaturesBall>().obtained = true;
        ManagerAnimal.managerAnimal.SaveFeaturesAnimals();
        UpdateFeaturesAnimals();
        panelBuy.gameObject.SetActive(false);
    }
    public void PanelBuyNo()
    {
        ManagerAudio.managerAudio.StartSound("back");
        panelBuy.gameObject.SetActive(false);
    }
    #endregion
}
