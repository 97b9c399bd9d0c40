/*
 * Decides whether the current level gives an animal and shows the matching panel. Start checks
 * world 1, level 3 for a "present" reward, whose animal must be neither unlocked nor obtained.
 * Otherwise it checks the per-level table in UnlockedAnimal for animals 3 to 10, whose animal must
 * not be unlocked. The chosen panel gets that prefab's sprite and its name, which ManagerLanguage
 * localizes. ApplyReward sets the prefab flags and asks ManagerAnimal to save them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ManagerRewardAnimal : MonoBehaviour
{
    public static ManagerRewardAnimal managerRewardAnimal;

    public GameObject panelPresentAnimal;
    public GameObject panelUnlockedAnimal;

    /// <summary>
    /// A 1-based index into ManagerAnimal.prefabsAnimals; 0 means this level has no reward.
    /// </summary>
    private int numAnimalReward;

    [HideInInspector]
    public bool isPresentAnimal;
    [HideInInspector]
    public bool isUnlockedAnimal;

    //-----------------------------------------
    // Métodos
    //-----------------------------------------

    private void Start()
    {
        managerRewardAnimal = this;

        // The two flags are set before UnlockedAnimal runs, so at most one panel is chosen, and a
        // present reward takes priority.
        if (!isPresentAnimal && !isUnlockedAnimal)
        {
            PresentAnimal(ManagerScenes.managerScenes.numWorld, ManagerScenes.managerScenes.numLevel);
            if(!isPresentAnimal && !isUnlockedAnimal)
            {
                UnlockedAnimal(ManagerScenes.managerScenes.numWorld, ManagerScenes.managerScenes.numLevel);
            }
            FillInfoAnimal();
        }
    }

    private void PresentAnimal(int _numWorld, int _numLevel)
    {
        if(_numWorld == 1 &&_numLevel == 3)
        {
            numAnimalReward = 2;
        }

        // If animal 2 is already unlocked or obtained, no panel opens here. Level 3 has no entry
        // in UnlockedAnimal, so no reward is shown for it.
        if(numAnimalReward != 0 && !ManagerAnimal.managerAnimal.prefabsAnimals[numAnimalReward - 1].GetComponent<FeaturesBall>().unlocked 
            && !ManagerAnimal.managerAnimal.prefabsAnimals[numAnimalReward - 1].GetComponent<FeaturesBall>().obtained)
        {
            isPresentAnimal = true;
            panelPresentAnimal.SetActive(true);
            panelUnlockedAnimal.SetActive(false);
        }
    }

    private void UnlockedAnimal(int _numWorld, int _numLevel)
    {
        if (_numWorld == 1)   //Mundo 1
        {
            if (_numLevel == 7)
            {
                numAnimalReward = 3;
            }
            else if (_numLevel == 11)
            {
                numAnimalReward = 4;
            }
            else if (_numLevel == 16)
            {
                numAnimalReward = 5;
            }
        }
        else if (_numWorld == 2)   //Mundo 2
        {
            if (_numLevel == 1)
            {
                numAnimalReward = 6;
            }
            else if (_numLevel == 6)
            {
                numAnimalReward = 7;
            }
            else if (_numLevel == 11)
            {
                numAnimalReward = 8;
            }
            else if (_numLevel == 14)
            {
                numAnimalReward = 9;
            }
            else if (_numLevel == 20)
            {
                numAnimalReward = 10;
            }
        }

        // For example, world 2 level 6 selects prefab index 6, the seventh animal. Its panel shows
        // only while that animal is still locked.
        if (numAnimalReward != 0 && !ManagerAnimal.managerAnimal.prefabsAnimals[numAnimalReward - 1].GetComponent<FeaturesBall>().unlocked)
        {
            isUnlockedAnimal = true;
            panelPresentAnimal.SetActive(false);
            panelUnlockedAnimal.SetActive(true);
        }
    }

    private void FillInfoAnimal()
    {
        if (isPresentAnimal)
        {
            // Child 1 of each panel is the image and child 2 the name text. The present panel uses
            // the collection sprite, and the unlocked panel uses the grey shop sprite.
            panelPresentAnimal.transform.GetChild(1).GetComponent<Image>().sprite = ManagerAnimal.managerAnimal.
                prefabsAnimals[numAnimalReward - 1].GetComponent<FeaturesBall>().imgCollectionUnlocked;

            panelPresentAnimal.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = ManagerAnimal.managerAnimal.
                prefabsAnimals[numAnimalReward - 1].GetComponent<FeaturesBall>().nameAnimal;
        }
        else if (isUnlockedAnimal)
        {
            panelUnlockedAnimal.transform.GetChild(1).GetComponent<Image>().sprite = ManagerAnimal.managerAnimal.
                prefabsAnimals[numAnimalReward - 1].GetComponent<FeaturesBall>().imgShopGray;

            panelUnlockedAnimal.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text = ManagerAnimal.managerAnimal.
                prefabsAnimals[numAnimalReward - 1].GetComponent<FeaturesBall>().nameAnimal;
        }
    }

    public void ApplyReward()
    {
        // A present reward marks the animal both unlocked and obtained, while an unlock reward
        // sets only unlocked. With neither flag set, this method only saves.
        if (isPresentAnimal)
        {
            ManagerAnimal.managerAnimal.prefabsAnimals[numAnimalReward - 1].GetComponent<FeaturesBall>().unlocked = true;
            ManagerAnimal.managerAnimal.prefabsAnimals[numAnimalReward - 1].GetComponent<FeaturesBall>().obtained = true;
        }
        else if (isUnlockedAnimal)
        {
            ManagerAnimal.managerAnimal.prefabsAnimals[numAnimalReward - 1].GetComponent<FeaturesBall>().unlocked = true;
        }

        ManagerAnimal.managerAnimal.SaveFeaturesAnimals();
    }
}
