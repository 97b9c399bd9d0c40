/*
 * Builds the card scene for the animal chosen in the collection. Awake reads
 * ManagerAnimal.cardAnimal, spawns that animal's habitat decoration under posScene, places an
 * inert copy of the animal prefab in it and fills the name, description and game-name texts.
 * Horizontal drags rotate the scenery and the animal. A tap with no drag swaps which of the
 * animal's first two children is shown.
 */
using UnityEngine;
using TMPro;

public class ManagerCollectionCard : MonoBehaviour 
{
    public GameObject posScene;
    public TextMeshProUGUI[] texts;
    public GameObject[] scenesDeco;

    [HideInInspector] public int animalSelected;
    private GameObject animalAux;

    [HideInInspector] public int habitatSelected;

    private bool drag;
    private float mousePositionXIni, mousePositionXFin;

    void Awake()
    {
        SetDecoration();
    }

    private void SetDecoration()
    {
        // cardAnimal is 1-based; for example, 3 selects prefabsAnimals[2].
        animalSelected = ManagerAnimal.managerAnimal.cardAnimal - 1;
        // The habitat number indexes scenesDeco.
        habitatSelected = ManagerAnimal.managerAnimal.prefabsAnimals[animalSelected].GetComponent<FeaturesBall>().numHabitat;

        Instantiate(scenesDeco[habitatSelected], posScene.transform);
        SetAnimal();
    }   

    private void SetAnimal()
    {
        // Parented under child 2 of posScene's first child, which is the decoration when posScene
        // starts empty. OnDrag rotates this same child.
        animalAux = Instantiate(ManagerAnimal.managerAnimal.prefabsAnimals[animalSelected], posScene.transform.GetChild(0).GetChild(2).transform);
        // The gameplay scripts are switched off, so the copy serves only as a display model.
        animalAux.GetComponent<LifeBall>().enabled = false;
        animalAux.GetComponent<EffectBall>().enabled = false;
        animalAux.GetComponent<CollisionBall>().enabled = false;
        // Child 0 starts hidden; a tap swaps it with child 1.
        animalAux.transform.GetChild(0).gameObject.SetActive(false);
        SetText();
    }


    private void SetText()
    {
        texts[0].text = ManagerAnimal.managerAnimal.prefabsAnimals[animalSelected].GetComponent<FeaturesBall>().nameAnimal;
        // The description is used as a format string, with {0} replaced by a line break.
        texts[1].text = string.Format(ManagerAnimal.managerAnimal.prefabsAnimals[animalSelected].GetComponent<FeaturesBall>().descriptionAnimal, System.Environment.NewLine);
        texts[2].text = ManagerAnimal.managerAnimal.prefabsAnimals[animalSelected].GetComponent<FeaturesBall>().nameAnimalGame;
    }

    public void OnPointerDown()
    {
        mousePositionXIni = Input.mousePosition.x;
    }

    public void OnDrag()
    {
        mousePositionXFin = Input.mousePosition.x;
        drag = true;

        // The angle is measured from the press point rather than from the last event, so each drag
        // event turns further the farther the pointer has moved. For example, 200 px to the left
        // turns 2 degrees per event.
        posScene.transform.GetChild(0).GetChild(1).gameObject.transform.Rotate(Vector3.up * (mousePositionXIni - mousePositionXFin) * 0.01f);
        posScene.transform.GetChild(0).GetChild(2).gameObject.transform.Rotate(Vector3.up * (mousePositionXIni - mousePositionXFin) * 0.01f);
    }

    public void OnPointerUp()
    {
        // Only a press and release with no drag in between toggles the two children.
        if (!drag)
        {
            animalAux.transform.GetChild(0).gameObject.SetActive(!animalAux.transform.GetChild(0).gameObject.activeInHierarchy);
            animalAux.transform.GetChild(1).gameObject.SetActive(!animalAux.transform.GetChild(1).gameObject.activeInHierarchy);
        }

        // Cleared on every release, so the next press starts out as a tap.
        drag = false;
    }
}
