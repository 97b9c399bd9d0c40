/*
 * Toggles between granting full progress and wiping it back to a fresh start, then reloads the
 * current scene so every screen reads the new values. BotonDiosFuncion writes straight into the
 * ManagerPlayer and ManagerAnimal singletons. It pushes the animal flags onto the prefabs through
 * LoadFeaturesAnimals, and only then asks ManagerScenes to reload the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BotonDios : MonoBehaviour
{
    /// <summary>
    /// Static, so the toggle survives the scene reload that ends each call; it starts false, so the
    /// first press grants and the second wipes.
    /// </summary>
    private static bool dios;

    public void BotonDiosFuncion()
    {
        dios = !dios;
        if (dios == true)
        {
            for (int i = 0; i < ManagerPlayer.managerPlayer.numWorldMax; i++)
            {
                for (int j = 0; j < ManagerPlayer.managerPlayer.numLevelMax; j++)
                {
                    ManagerPlayer.managerPlayer.starsChallenge[i, j, 0] = true;
                    ManagerPlayer.managerPlayer.starsChallenge[i, j, 1] = true;
                    ManagerPlayer.managerPlayer.starsChallenge[i, j, 2] = true;
                    ManagerPlayer.managerPlayer.starsGeneral[i, j] = 3;
                }
            }

            ManagerPlayer.managerPlayer.starsPlayer = 60;
            ManagerPlayer.managerPlayer.coinsPlayer = 100000;
            ManagerPlayer.managerPlayer.gemsPlayer = 500;


            // Column 0 of animalsFeatures is the unlocked flag and column 1 the obtained flag, as
            // ManagerAnimal reads them.
            for (int i = 0; i < ManagerAnimal.managerAnimal.prefabsAnimals.Length; i++)
            {
                ManagerAnimal.managerAnimal.animalsFeatures[i, 0] = true;
                ManagerAnimal.managerAnimal.animalsFeatures[i, 1] = true; 
            }
        }
        else
        {
            for (int i = 0; i < ManagerPlayer.managerPlayer.numWorldMax; i++)
            {
                for (int j = 0; j < ManagerPlayer.managerPlayer.numLevelMax; j++)
                {
                    ManagerPlayer.managerPlayer.starsChallenge[i, j, 0] = false;
                    ManagerPlayer.managerPlayer.starsChallenge[i, j, 1] = false;
                    ManagerPlayer.managerPlayer.starsChallenge[i, j, 2] = false;
                    ManagerPlayer.managerPlayer.starsGeneral[i, j] = 0;
                }
            }

            ManagerPlayer.managerPlayer.starsPlayer = 0;
            ManagerPlayer.managerPlayer.coinsPlayer = 0;
            ManagerPlayer.managerPlayer.gemsPlayer = 0;

            for (int i = 0; i < ManagerAnimal.managerAnimal.prefabsAnimals.Length; i++)
            {
                // Animal 0 stays unlocked and obtained even when wiped, matching
                // LoadFeaturesAnimals, which forces it on anyway.
                if(i == 0)
                {
                    ManagerAnimal.managerAnimal.animalsFeatures[i, 0] = true;
                    ManagerAnimal.managerAnimal.animalsFeatures[i, 1] = true;
                }
                else
                {
                    ManagerAnimal.managerAnimal.animalsFeatures[i, 0] = false;
                    ManagerAnimal.managerAnimal.animalsFeatures[i, 1] = false;
                }
               
            }
        }

        // Must run before the reload so the prefabs and the chosen animal slots already hold the
        // new flags when the scene rebuilds.
        ManagerAnimal.managerAnimal.LoadFeaturesAnimals();

        ManagerScenes.managerScenes.ChargeScene(SceneManager.GetActiveScene().name);

    }
}
