/*
 * Lets a collection icon follow the pointer while it is dragged and snaps it back to its parent on
 * any left-button release. MoverUI and EndDrag set and clear the collection manager's shared
 * isDrag flag. Start marks the icon obtained from the matching animal prefab and hides the
 * parent's second child when it is obtained.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovementUI : MonoBehaviour
{
    public int numPos;

    public bool selected, obtained;

    void Start()
    {
        LoadAnimalsUI();
    }

    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            // This fires on any left-button release, not only after dragging this icon, so every
            // such icon returns to its parent each time.
            transform.position = transform.parent.position;
        }
    }

    public void MoverUI()
    {
        ManagerCollection.managerCollection.isDrag = true;

        // Only obtained or selected icons follow the pointer. Others leave isDrag set but stay in
        // place.
        if (obtained || selected)
            transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

    }

    public void EndDrag()
    {
        ManagerCollection.managerCollection.isDrag = false;
    }

    public void LoadAnimalsUI()
    {
        if (!selected)
        {
            if (!transform.parent.GetChild(1).gameObject.activeInHierarchy)
            {
                transform.parent.GetChild(1).gameObject.SetActive(true);
            }


            // numPos is 1-based, so numPos 1 reads prefabsAnimals[0].
            if (ManagerAnimal.managerAnimal.prefabsAnimals[numPos - 1].GetComponent<FeaturesBall>().obtained)
            {
                obtained = true;
            }
        }

        // This also covers obtained having been set true beforehand, even when selected skipped
        // the prefab check.
        if (obtained)
        {
            transform.parent.GetChild(1).gameObject.SetActive(false);
        }
    }

}
