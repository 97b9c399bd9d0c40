/*
 * LoadSelectorAnimal refreshes each selection slot from the animal manager's stored choices. A
 * slot holding -1 shows its first child and hides the second. Otherwise the slot's SelectorAnimal
 * is marked selected and its second child shows the chosen animal's unlocked collection image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PanelAnimalSelected : MonoBehaviour
{
    public GameObject[] animalSelected;

    void Start()
    {

    }

    public void LoadSelectorAnimal()
    {
        for (int i = 0; i < animalSelected.Length; i++)
        {
            // numAnimalsSelected is indexed by slot and must be at least as long as
            // animalSelected. Each entry holds a 0-based prefabsAnimals index, or -1 for an empty
            // slot.
            if (ManagerAnimal.managerAnimal.numAnimalsSelected[i] == -1)
            {
                animalSelected[i].transform.GetChild(0).gameObject.SetActive(true);
                animalSelected[i].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                animalSelected[i].gameObject.GetComponent<SelectorAnimal>().selected = true;
                animalSelected[i].transform.GetChild(1).gameObject.GetComponent<Image>().sprite = ManagerAnimal.managerAnimal.prefabsAnimals[ManagerAnimal.managerAnimal.numAnimalsSelected[i]].GetComponent<FeaturesBall>().imgCollectionUnlocked;

                animalSelected[i].transform.GetChild(0).gameObject.SetActive(false);
                animalSelected[i].transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

}
