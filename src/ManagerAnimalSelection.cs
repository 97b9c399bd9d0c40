/*
 * Spawns an animal onto each ball slot: it builds the list of obtained animals, then for each ball
 * in ManagerMission.ballsInScene uses that slot's chosen animal or a random obtained one. The
 * instantiate flag is false while this runs and true afterwards, which EffectBall waits for.
 */
using UnityEngine;

public class ManagerAnimalSelection : MonoBehaviour
{
    public static ManagerAnimalSelection managerAnimalSelection;
    int count;
    public bool instantiate;

    void Awake()
    {
        managerAnimalSelection = this;
    }

    public void SetAnimalsSelectable()
    {
        for (int i = 0; i < ManagerAnimal.managerAnimal.prefabsAnimals.Length; i++)
        {
            if (ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().obtained == true)
            {
                count++;
            }
        }

        ManagerAnimal.managerAnimal.animalsSelectable = new GameObject[count];

        int numAuxiliar = 0;
        for (int i = 0; i < ManagerAnimal.managerAnimal.prefabsAnimals.Length; i++)
        {
            if (ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().obtained == true)
            {
                ManagerAnimal.managerAnimal.animalsSelectable[numAuxiliar] = ManagerAnimal.managerAnimal.prefabsAnimals[i];
                numAuxiliar++;
            }
        }

    }

    public void LoadAnimalsSelection()
    {
        SetAnimalsSelectable();

        instantiate = false;
        for (int i = 0; i < ManagerMission.managerMission.ballsInScene; i++)
        {
            // Slot i uses tag "PreBall/PreBall" + (i + 1), so the first ball's parent is tagged
            // "PreBall/PreBall1"; ballsInScene must not exceed the five animalSelected slots.
            GameObject ballParent = GameObject.FindGameObjectWithTag("PreBall/PreBall" + (i + 1));

            if(ManagerAnimal.managerAnimal.animalSelected[i] != null)
            {
                Instantiate(ManagerAnimal.managerAnimal.animalSelected[i], ballParent.transform);
            }
            else
            {
                // Integer Random.Range excludes count, so any filled index can be picked; animal 0
                // is forced obtained by LoadFeaturesAnimals, so the list is not empty after that
                // has run.
                Instantiate(ManagerAnimal.managerAnimal.animalsSelectable[Random.Range(0, count)], ballParent.transform);
            }            
        }
        instantiate = true;
    }
}
