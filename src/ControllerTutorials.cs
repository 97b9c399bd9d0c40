using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllerTutorials : MonoBehaviour
{
    /////VARIABLES/////

    public static ControllerTutorials controllerTutorials;

    [HideInInspector] public int numTuto;

    [HideInInspector] public bool endTuto;

    //////////////////////
    void Awake()
    {
        controllerTutorials = this;

        // Resetting the flag here means the game waits until Start decides whether a tutorial
        // panel must be shown first.
        ManagerTutorials.managerTutorials.endTuto = false;
    }

    void Start()
    {
        //Nos traemos el numero de tutorial
        numTuto = ManagerMission.managerMission.numTuto;

        //Si el tutorial en cuestion es diferente al 0, la pelotita debe de haber obtenido la skin
        //### Condicion para que se muestre la pantalla de informacion de su habilidad
        if (numTuto != 0 && !ManagerTutorials.managerTutorials.prefabsTutorials[numTuto - 1].GetComponent<FeaturesTutorials>().view)
        {
            ManagerTutorials.managerTutorials.StartPanelTutoGame();
        }

        else
        {
            ManagerTutorials.managerTutorials.endTuto = true;
        }
    }
}
