/*
 * Handles one drop slot in the animal selection. Releasing the button while a MovementUI icon
 * overlaps the slot's 2D trigger shows the icon's sprite in child 1 and hides child 0. It also
 * records the animal prefab and its 0-based index in the animal manager at slot numPos - 1. When
 * child 1 leaves the trigger, the stored index is reset to -1. Any release while the slot is
 * unselected clears and hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectorAnimal : MonoBehaviour
{
    public int numPos;

    private GameObject selectedAnimal;

    [HideInInspector] public bool selected;

    private Vector3 posIni = Vector3.zero;

    void Start()
    {
        selectedAnimal = gameObject.transform.GetChild(1).gameObject;
        // posIni is captured here and restored each time the slot is cleared.
        posIni = selectedAnimal.transform.position;
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0) && !selected)
        {
            selectedAnimal.transform.position = posIni;
            selectedAnimal.SetActive(false);
            ManagerAnimal.managerAnimal.animalSelected[numPos - 1] = null;

            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (Input.GetMouseButtonUp(0))
        {
            // Any other overlapping object passes this check, and so does the slot's own image
            // when its MovementUI is not selected. Overlapping objects must carry MovementUI and
            // Image, because both are read below without a null check.
            if (collision.gameObject != selectedAnimal || !collision.GetComponent<MovementUI>().selected)
            {
                ManagerAnimal.managerAnimal.animalSelected[numPos - 1] = null;
                selected = false;

                selectedAnimal.SetActive(true);
                selectedAnimal.GetComponent<Image>().sprite = collision.GetComponent<Image>().sprite;
                gameObject.transform.GetChild(0).gameObject.SetActive(false);


                selected = true;
                ManagerAnimal.managerAnimal.animalSelected[numPos - 1] = ManagerAnimal.managerAnimal.prefabsAnimals[collision.GetComponent<MovementUI>().numPos - 1];
                // MovementUI.numPos is 1-based. The stored value is 0-based, which matches
                // PanelAnimalSelected, where -1 means an empty slot.
                ManagerAnimal.managerAnimal.numAnimalsSelected[numPos - 1] = collision.GetComponent<MovementUI>().numPos - 1;

            }//FIn if comprobar mismo objeto

        }//Fin if Input Buttonup

    }//Fin COntrolTrigger2D

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == selectedAnimal)
        {
            // Only the index is reset here; animalSelected for this slot keeps its prefab.
            ManagerAnimal.managerAnimal.numAnimalsSelected[numPos - 1] = -1;
            selected = false;
        }
    }//FIn OnTriggerExit2D
}
