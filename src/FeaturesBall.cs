/*
 * Per-animal data on each animal prefab; ManagerAnimal writes unlocked and obtained from its saved
 * flags and reads them back to save, and obtained decides which animals are selectable.
 */
using UnityEngine;

public class FeaturesBall : MonoBehaviour
{
    public bool unlocked;
    public bool obtained;
    public int numHabitat;
    public float priceCoins;
    public float priceGems;
    [HideInInspector] public string nameAnimal;
    public string nameAnimalGame;
    [HideInInspector]public string descriptionAnimal;
    [HideInInspector] public string skin = "Default";
    public Sprite imgCollectionUnlocked;
    public Sprite imgCollectionLocked;
    public Sprite imgShopGray;
    public Sprite imgShopObtained;
}
