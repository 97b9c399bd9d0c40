/*
 * Fills the collection screen. Each animal button gets its unlocked and locked images and its name
 * from the matching prefab in ManagerAnimal, and the animal selector panel loads its state. A tap
 * made while no drag is flagged stores the animal as the card to show, plays its greeting and
 * opens the card scene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class ManagerCollection : MonoBehaviour 
{
    public static ManagerCollection managerCollection;

    /// <summary>
    /// Must have at least as many entries as prefabsAnimals. Button i shows prefab i: child 0 holds
    /// the unlocked image, child 1 the locked image and child 2 the name text.
    /// </summary>
    public GameObject[] buttonsAnimals;
    public GameObject panelAnimalSelected;

    /// <summary>
    /// While true, OpenAnimalCard does nothing.
    /// </summary>
    [HideInInspector] public bool isDrag;

    private void Awake()
    {
        managerCollection = this;
    }

    void Start () {
        UpdateImagesAnimals();
        UpdateTextAnimals();

        panelAnimalSelected.GetComponent<PanelAnimalSelected>().LoadSelectorAnimal();
    }

    public void UpdateTextAnimals()
    {
        for (int i = 0; i < ManagerAnimal.managerAnimal.prefabsAnimals.Length; i++)
        {
            buttonsAnimals[i].transform.GetChild(2).gameObject.GetComponent<TextMeshProUGUI>().text = ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().nameAnimal;
        }
    }

    private void UpdateImagesAnimals()
    {
        for (int i = 0; i < ManagerAnimal.managerAnimal.prefabsAnimals.Length; i++)
        {
            buttonsAnimals[i].transform.GetChild(0).gameObject.GetComponent<Image>().sprite = ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().imgCollectionUnlocked;
            buttonsAnimals[i].transform.GetChild(1).gameObject.GetComponent<Image>().sprite = ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().imgCollectionLocked;
        }
    }

    /// <summary>
    /// _numAnimal is 1-based, because ManagerCollectionCard subtracts one to index prefabsAnimals;
    /// the first prefab's button passes 1. Numbers outside 1 to 10 still open the card, but play no
    /// greeting.
    /// </summary>
    public void OpenAnimalCard(int _numAnimal)
    {
        if (!isDrag)
        {
            ManagerAnimal.managerAnimal.cardAnimal = _numAnimal;

            switch (_numAnimal)
            {
                case 1:
                    ManagerAudio.managerAudio.StartAnimalSound("guepardo", "saludo");
                    break;
                case 2:
                    ManagerAudio.managerAudio.StartAnimalSound("impala", "saludo");
                    break;
                case 3:
                    ManagerAudio.managerAudio.StartAnimalSound("cebra", "saludo");
                    break;
                case 4:
                    ManagerAudio.managerAudio.StartAnimalSound("leon", "saludo");
                    break;
                case 5:
                    ManagerAudio.managerAudio.StartAnimalSound("jirafa", "saludo");
                    break;
                case 6:
                    ManagerAudio.managerAudio.StartAnimalSound("cocodrilo", "saludo");
                    break;
                case 7:
                    ManagerAudio.managerAudio.StartAnimalSound("gorila", "saludo");
                    break;
                case 8:
                    ManagerAudio.managerAudio.StartAnimalSound("elefante", "saludo");
                    break;
                case 9:
                    ManagerAudio.managerAudio.StartAnimalSound("lemur", "saludo");
                    break;
                case 10:
                    ManagerAudio.managerAudio.StartAnimalSound("flamenco", "saludo");
                    break;
            }

            ManagerScenes.managerScenes.ChargeScene("CollectionSceneCard");
        }
    }
}
