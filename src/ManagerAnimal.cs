/*
 * Keeps the animal catalog alive across scenes: the prefab list, a saved flag pair per prefab and
 * up to five chosen animals. LoadFeaturesAnimals copies the flags onto each prefab's FeaturesBall,
 * then rebuilds the chosen slots. SaveFeaturesAnimals copies them back and asks ManagerApp to
 * save.
 */
using UnityEngine;

public class ManagerAnimal : MonoBehaviour
{
    public static ManagerAnimal managerAnimal;
    public GameObject[] prefabsAnimals;
    [HideInInspector] public GameObject[] animalsSelectable;
    [HideInInspector] public int cardAnimal;
    /// <summary>
    /// One row per prefab in prefabsAnimals order; column 0 is unlocked, column 1 obtained.
    /// </summary>
    [HideInInspector] public bool[,] animalsFeatures;
    [HideInInspector] public GameObject[] animalSelected = new GameObject[5];
    /// <summary>
    /// Prefab indices of the five chosen animals; -1 marks an empty slot, which LoadAnimals turns
    /// into null.
    /// </summary>
    [HideInInspector] public int[] numAnimalsSelected = new int[] { -1, -1, -1, -1, -1 };

    private void Awake()
    {
        if (managerAnimal == null)
        {
            managerAnimal = this;
            animalsFeatures = new bool[managerAnimal.prefabsAnimals.Length, 2];
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void LoadFeaturesAnimals()
    {
        for (int i = 0; i < prefabsAnimals.Length; i++)
        {
            // Animal 0 is forced unlocked and obtained, whatever its stored flags say.
            if (i == 0)
            {
                prefabsAnimals[i].GetComponent<FeaturesBall>().unlocked = true;
                prefabsAnimals[i].GetComponent<FeaturesBall>().obtained = true;
            }
            else
            {
                prefabsAnimals[i].GetComponent<FeaturesBall>().unlocked = animalsFeatures[i, 0];
                prefabsAnimals[i].GetComponent<FeaturesBall>().obtained = animalsFeatures[i, 1];
            }
        }

        LoadAnimals();
    }

    public void SaveFeaturesAnimals()
    {
        for (int i = 0; i < prefabsAnimals.Length; i++)
        {
            animalsFeatures[i, 0] = prefabsAnimals[i].GetComponent<FeaturesBall>().unlocked;
            animalsFeatures[i, 1] = prefabsAnimals[i].GetComponent<FeaturesBall>().obtained;
        }

        ManagerApp.managerApp.Guardar();
    }

    public void LoadAnimals()
    {
        for (int i = 0; i < animalSelected.Length; i++)
        {
           if(numAnimalsSelected[i] == -1)
            {
                animalSelected[i] = null;
            }
           else
            {
                animalSelected[i] = prefabsAnimals[numAnimalsSelected[i]];
            }            
        }
    }
}
