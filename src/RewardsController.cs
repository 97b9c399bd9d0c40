using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class RewardsController : MonoBehaviour
{
    /////VARIABLES/////

    ////VARIABLES DE CONTROL
    public static RewardsController rewardsController;//##### Variable para poder llamar a las funciones que estan activas siempre en el controlador de rewards controller

    public int numAd; //##### Ponemos el numero de la ad que estamos usando en el momento
    private int numAD;

    private string functionAD;

    /////GESTION DEL STATUS DE LOS VIDEOS
    [HideInInspector] public bool[] isAds; //##### Este booleano len la cantidad total de anuncios por si es necesario guardar cuales estan cargado
    
    private System.TimeSpan timeAux;

    private System.TimeSpan timeCountDown; //##### Este time span nos ayudara a hacer una cuenta atras
    
    private System.DateTime timeDif;
    private bool isTimeDif;

    /////ELEMENTOS CANVAS NECESARIOS
    [Header("ELEMENTOS CANVAS NECESARIOS")]

    public GameObject[] ad01;//##### Este gameobject nos va a servir para las ads de los gemas
    public GameObject ad02;

    /////RECOMPENSAS
    //ad02
    private bool isReward;


    //////////////////////

    void Awake()
    {
        rewardsController = this;//##### Deja referenciado en la variable en la clase actual

        // One flag for each ad the manager knows; index numAD says whether that ad is ready to
        // give its reward.
        isAds = new bool[ManagerAds.managerAds.countADS];//##### Instancia la variable para el registro de cada ad

        // numAd set in the Inspector starts at 1 while the ad arrays start at 0; numAd 0 means
        // none, which stops Update from running any timer.
        numAD = numAd - 1;


    }



    void Start()
    {
        ManagerAds.managerAds.RequestRewardBasedVideo(numAD);
    }//Fin Start



    void Update()
    {
        //Mirar si este valor esta inicializado
        if (numAd != 0)
        {
            //Concatenar la variable con llamar a la funcion
            functionAD = "CompareTimeAd" + numAd.ToString();

            //Invocamos a la funcion que tiene concatenado por ultimo el numAd
            Invoke(functionAD, 0f);
        }
    }//Fin Update



    //####compara que tiempos han dado entre la ad actual y las anteriores segun cuando se han visto
    void CompareTimeAd1()//Gemas
    {

        // Time since this ad was last watched or cancelled, taken from the shared timeLocal list.
        timeAux = System.DateTime.Now - ManagerAds.managerAds.timeLocal[numAD];

        //Cuando ha pasado un dia activas el video y desactivas el texto de espera
        if (timeAux.Days >= 1)
        {
            ad01[0].transform.GetChild(0).gameObject.SetActive(true);
            ad01[0].transform.GetChild(1).gameObject.SetActive(false);

            
            //Guardamos la posicion en true cuando ha pasado el tiempo correcto
            isAds[numAD] = true;
        }

        else
        {
            //### La primera vez se computa la posicion en booleana, despues ya no hace falta()
            if (!isTimeDif)
            {
                // The unlock moment is worked out once and cached until a reward clears isTimeDif;
                // milliseconds are dropped, so the countdown can end up to a second early.
                timeDif = new System.DateTime(ManagerAds.managerAds.timeLocal[numAD].Year, ManagerAds.managerAds.timeLocal[numAD].Month, ManagerAds.managerAds.timeLocal[numAD].Day, ManagerAds.managerAds.timeLocal[numAD].Hour, ManagerAds.managerAds.timeLocal[numAD].Minute, ManagerAds.managerAds.timeLocal[numAD].Second).AddDays(1);

                isTimeDif = true;
            }


            timeCountDown = timeDif - System.DateTime.Now;


            //En caso de que no haya pasado llama o recarga todos los elementos necesarios en principio
            //Esto es para controlar que si le da al boton para ver la ad en el PanelDailyGems cuando no haya pasado el tiempo suficiente
            if (ad01[0].transform.GetChild(0).gameObject.activeInHierarchy || !ad01[0].transform.GetChild(1).gameObject.activeInHierarchy)
            {
                ad01[0].transform.GetChild(0).gameObject.SetActive(false);
                ad01[0].transform.GetChild(1).gameObject.SetActive(true);
                ad01[1].SetActive(false);
            }

            //Mostramos la cuenta atras
            if (timeCountDown.Hours > 0)
            {
                ad01[0].transform.GetChild(1).transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = string.Format("{00} h", timeCountDown.Hours);
            }//Fin segun el tiempo restante

            else
            {
                if (timeCountDown.Minutes > 0)
                {
                    ad01[0].transform.GetChild(1).transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = string.Format("{00}:{01:d2}", timeCountDown.Minutes, timeCountDown.Seconds);
                }//Fin minutos

                else
                {
                    ad01[0].transform.GetChild(1).transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = string.Format("{00} s", timeCountDown.Seconds);
                }//Fin segundos

            }//Fin horas

            //Cuando el tiempo pasa el minimo necesario para hacer el calculo y todavia esta en true de antes le fuerza a false
            if (isAds[numAD])
            {
                isAds[numAD] = false;
            }

        }//Fin else
    }//Fin compareAd



    //########Lo mismo de arriba pero en intervalo de minutos u horas
    void CompareTimeAd2()//Monedas
    {

        timeAux = System.DateTime.Now - ManagerAds.managerAds.timeLocal[numAD];

        //Cuando ha pasado una fraccion de tiempo activas el video y desactivas el texto de espera
        if (timeAux.Minutes >= 5 || timeAux.Hours >= 1 || timeAux.Days >= 1)
        {
            ad02.transform.GetChild(2).GetChild(10).gameObject.SetActive(true);

            //Guardamos la posicion en true cuando ha pasado el tiempo correcto
            isAds[numAD] = true;
        }

        else
        {
            ad02.transform.GetChild(2).GetChild(10).gameObject.SetActive(false);

            //Guardamos la posicion cuando esta en false
            isAds[numAD] = false;
        }
    }//Fin CompareAd2



    //########ActivateDesactivatedPanel() -> Para el otorgamiento de gemas (ad01)
    public void ActivateDesactivatedPanel()
    {
        //Comprobamos si es necesario para el metodo back
        if (ad01[1].activeInHierarchy)
        {
            ManagerAudio.managerAudio.StartSound("back");
        }

        else
        {
            ManagerAudio.managerAudio.StartSound("aceptar");
        }//Fin metedo back


        //Para que se muestra la ad de las gemas
        if (numAD == 0)//####cuando la primera ad estaba tanto en principio desactivada te lo contrario se activa o viceversa
        {
            ad01[1].SetActive(!ad01[1].activeInHierarchy);
        }

        //para que aparezca la ad de las monedas
        if (numAD == 1)
        {
            ad02.transform.GetChild(2).GetChild(10).gameObject.SetActive(!ad02.transform.GetChild(2).GetChild(10).gameObject.activeInHierarchy);
        }

    }//Fin de segun para que objetivo



    //####AD EVENTS
    public void OnAdRewarded() //Cuando se ha visualizado la ad hasta el final
    {
        // A reward is given only while the ready flag is set, so finishing an ad before its timer
        // runs out gives nothing.
        if (isAds[numAD])
        {

            if (numAD == 0)
            {

                //Damos la recompensa
                ManagerPlayer.managerPlayer.gemsPlayer += 2;

                //Desactivamos de forma automatica
                ActivateDesactivatedPanel();

                // Clearing this makes the next countdown be worked out from the new watch time.
                isTimeDif = false;
            }//FIn numAD1

            

            else if (numAD == 1)
            {
                // The coin reward waits until the ad is closed; OnAdClosed hands it to PanelWin.
                isReward = true;
            }//Fin numAD2


            //Reseteamos el isAds solo en caso de que este esperando y se halla visto anteriormente
            isAds[numAD] = false;

        }
        //####### Aqui guarda la hora en todos los acasos, en caso de que no se vea nada no importa
        ManagerAds.managerAds.timeLocal[numAD] = System.DateTime.Now;

    }//ON ADRewarded (ONADCompleted)


    //#############Cuando se ha acabado la ad en cuestion
    public void OnAdClosed()
    {
        //numAD1 -> Nos quedamos en el panel anterior
        if (numAD == 0)
        {
            ActivateDesactivatedPanel();
        }

        //numAD2 -> Si se ha obtenido la recompensa hacemos el Win pulsando la X
        else if (numAD == 1)
        {
            if (isReward)
            {
                ad02.GetComponent<PanelWin>().isReward = true;
                isReward = false;
            }

            else
            {
                CancelAD();
            }
        }


    }//ON AD closed

    //--Cuando todas las condiciones de retorno han fallado y en cuestion hay que resetear el estado de la ad
    public void CancelAD()
    {
        ManagerAudio.managerAudio.StartSound("aceptar");

        //Probablemente se ha cerrado el anuncio que todavia no estaba listo
        ManagerAds.managerAds.timeLocal[numAD] = System.DateTime.Now;

        isAds[numAD] = false;

    }

}//Fin clase
