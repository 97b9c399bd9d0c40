using TMPro;
using UnityEngine;

public class PanelOptionsButtons : MonoBehaviour
{
    /////VARIABLES

    ////PANELES OPCIONES; existe una variable por cada desplegable de las opciones dentro de la rueda
    public GameObject panelOption;
    public GameObject panelSound;
    public GameObject panelTutorial;
    public GameObject panelLanguage;
    public GameObject panelCredits;
    public GameObject panelExit;

    ////IDIOMAS EN PANEL
    public GameObject[] languagesButtons;

    //////////////////////


    void Start()
    {
        // Only these four codes are matched; any other language leaves every button unmarked.
        if (ManagerLanguage.managerLanguage.language == "ES")//## if, else if y else por cada idioma (esta en mayusculas para que se identifique el idioma desde español e inglés)
        {
            // Positions start at 1 and are reduced by 1 when languagesButtons is indexed, so 1 is
            // the first button.
            SelectedLanguage(1);//### Desde 1 y no de 0 pues queremos que al boton del espanhol se le quite la X y el 1 que ponemos hace referencia al array del panel languagesButtons
        }
        else if (ManagerLanguage.managerLanguage.language == "EN")
        {
            SelectedLanguage(2);
        }
        else if (ManagerLanguage.managerLanguage.language == "DE")
        {
            SelectedLanguage(3);
        }
        else if (ManagerLanguage.managerLanguage.language == "FR")
        {
            SelectedLanguage(4);
        }
    }//Fin Start


    public void PanelOptions()
    {
        if (panelOption.activeInHierarchy)
        {
            ManagerAudio.managerAudio.StartSound("back");
        }
        else
        {
            ManagerAudio.managerAudio.StartSound("generico");
        }
        
        // Opening or closing options closes every sub panel, but not the exit panel.
        panelOption.SetActive(!panelOption.activeInHierarchy);
        panelSound.SetActive(false);
        panelTutorial.SetActive(false);
        panelLanguage.SetActive(false);
        panelCredits.SetActive(false);
    }


    public void PanelSound()
    {
        if (panelSound.activeInHierarchy)
        {
            ManagerAudio.managerAudio.StartSound("back");
        }
        else
        {
            ManagerAudio.managerAudio.StartSound("aceptar");
        }

        // Sub panels act as a group: opening one closes the rest, and clicking the open one closes
        // it.
        panelSound.SetActive(!panelSound.activeInHierarchy);
        panelTutorial.SetActive(false);
        panelLanguage.SetActive(false);
        panelCredits.SetActive(false);
    }


    public void PanelTutorial()
    {
        if (panelTutorial.activeInHierarchy)
        {
            ManagerAudio.managerAudio.StartSound("back");
        }
        else
        {
            ManagerAudio.managerAudio.StartSound("aceptar");
        }

        panelSound.SetActive(false);
        panelTutorial.SetActive(!panelTutorial.activeInHierarchy);
        panelLanguage.SetActive(false);
        panelCredits.SetActive(false);
    }


    public void PanelLanguage()
    {
        if (panelLanguage.activeInHierarchy)
        {
            ManagerAudio.managerAudio.StartSound("back");
        }
        else
        {
            ManagerAudio.managerAudio.StartSound("aceptar");
        }

        panelSound.SetActive(false);
        panelTutorial.SetActive(false);
        panelLanguage.SetActive(!panelLanguage.activeInHierarchy);
        panelCredits.SetActive(false);
    }


    public void PanelCredits()
    {
        if (panelCredits.activeInHierarchy)
        {
            ManagerAudio.managerAudio.StartSound("back");
        }
        else
        {
            ManagerAudio.managerAudio.StartSound("aceptar");
        }

        panelSound.SetActive(false);
        panelTutorial.SetActive(false);
        panelLanguage.SetActive(false);
        panelCredits.SetActive(!panelCredits.activeInHierarchy);
    }


    public void PanelExit()
    {
        if (panelExit.activeInHierarchy)
        {
            ManagerAudio.managerAudio.StartSound("back");
        }
        else
        {
            ManagerAudio.managerAudio.StartSound("generico");
        }

        panelExit.SetActive(!panelExit.activeInHierarchy);
    }


    public void SelectedLanguage(int _pos)//### En _pos se refleja tanto de donde hemos pulsado como la posicion en el array
    {
        Debug.Log(gameObject.name);

        ManagerAudio.managerAudio.StartSound("aceptar");

        // All marks are cleared first, so only one language button is ever shown as chosen.
        for (int i = 0; i < languagesButtons.Length; i++)
        {
            languagesButtons[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        languagesButtons[_pos - 1].transform.GetChild(0).gameObject.SetActive(true);

    }


    //####Esta accion es la encargada de salir de la app cuando pulsas en caso de aceptar, cerraria todo lo ejecutandose
    public void ExitApplication()
    {
        ManagerAudio.managerAudio.StartSound("aceptar");
        // Application.Quit does nothing in the editor and on some platforms.
        Application.Quit();
    }


}//Fin clase
