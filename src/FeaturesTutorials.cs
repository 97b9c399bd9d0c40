using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

public class FeaturesTutorials : MonoBehaviour
{
    public int numTuto;

    public Sprite buttonTuto;//######Ponemos la imagen del boton de la pelota

    [HideInInspector] public bool view;//###### Aqui hacemos referencia a si ya se ha visto los items del tutorial:

    [HideInInspector] public string textTutorial;// ###### Aqui ponemos los textos que necesitemos en varios idiomas


    void Start()
    {

        // The stored text uses {0} where a line break goes, so string.Format puts
        // Environment.NewLine there.
        transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = string.Format(textTutorial, Environment.NewLine); // ## Para que salte a la linea

    }//Fin Start



    /////// ###### Aqui inicias el tutorial y se guardan los datos en la funcion OnClickLevel() ######

    public void OnClickLevel()
    {
        // The flag is set on the prefab in the manager list, not on this instance, so it survives
        // the Destroy below and can be saved.
        ManagerTutorials.managerTutorials.prefabsTutorials[numTuto - 1].GetComponent<FeaturesTutorials>().view = true;

        // Save must follow the flag change or the tutorial would be shown again on the next load.
        ManagerTutorials.managerTutorials.SaveFeaturesTutorials();

        ManagerTutorials.managerTutorials.endTuto = true;

        Destroy(this.gameObject);
    }

}//Fin clase
