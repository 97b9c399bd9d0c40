/*
 * Fills a level's mission panel. InsertChallenge loads the localized suffixes, then TypeMission
 * turns tipMission into one icon index per challenge row. ChallengeMission shows that icon in each
 * row and builds the row's text from a mission target followed by the suffix. StarsComplete then
 * sets the three star slots from the player's saved flags and calls TitleLevel. Start runs this
 * once, and InsertChallenge is public so it can be run again.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class PanelMission : MonoBehaviour
{
    [Header("GENERAL")]
    public TextMeshProUGUI titleMission;
    public TextMeshProUGUI titleLevel;
    public GameObject[] starChallenges = new GameObject[3];
    public GameObject[] textChallenges = new GameObject[3];
    public GameObject[] imgChallenges = new GameObject[3];
    /// <summary>
    /// Indexed by icon index 0-3. Index 1 gets a fixed string, while the others come from the
    /// language manager.
    /// </summary>
    string[] txtChallenge = new string[4];
    // Start is called before the first frame update
    void Start()
    {
        InsertChallenge();
    }
    //GENERAMOS LA MISION SEGUN EL TIPO Y PONEMOS EL NUMERO CORRESPONDIENTE AL RETO

    //Comportaiento de la misión
    void TypeMission(int typeMission)
    {
        // Each case gives the icon for rows 0, 1 and 2; for example, type 2 shows icons 0, 1 and
        // 3. Types 3 and 4 are identical. Any other type leaves the rows unchanged.
        switch (typeMission)
        {
            case 1:
                ChallengeMission(0, 1, 2);
                break;
            case 2:
                ChallengeMission(0, 1, 3);
                break;
            case 3:
                ChallengeMission(0, 2, 3);
                break;
            case 4:
                ChallengeMission(0, 2, 3);
                break;
            case 5:
                ChallengeMission(0, 1, 1);
                break;
            default:
                break;
        }
    }

    //Identificacion de cada misión con la imagen que le corresponde
    void ChallengeMission(int challenge1, int challenge2, int challenge3)
    {
        // findIMG[imgC] is the icon wanted in row imgC, so imgChallenges may hold at most three
        // rows.
        int[] findIMG = new int[] { challenge1, challenge2, challenge3 };

        for (int imgC = 0; imgC < imgChallenges.Length; imgC++)
        {
            // Every child other than the chosen one is hidden. If the chosen index is not below
            // childCount, the whole row is hidden and its text is left as it was.
            for (int img = 0; img < imgChallenges[imgC].transform.childCount; img++)
            {
                if (img == findIMG[imgC])
                {
                    imgChallenges[imgC].transform.GetChild(img).gameObject.SetActive(true);
                    // Icon 0 always shows the count "1".
                    if (img == 0)
                    {
                        textChallenges[imgC].GetComponent<TextMeshProUGUI>().text = 1.ToString();
                    }

                    else if (img == 1)
                    {
                        //Dependiendo del numero de la misión habria otra opcion
                        if (imgC < 2)
                        {
                            textChallenges[imgC].GetComponent<TextMeshProUGUI>().text = ManagerMission.managerMission.needTime.ToString();
                        }
                        else
                        {
                            textChallenges[imgC].GetComponent<TextMeshProUGUI>().text = (ManagerMission.managerMission.needTime * ManagerMission.managerMission.multiplyTime).ToString();
                        }

                    }//Fin Else
                    else if (img == 2)
                    {
                        textChallenges[imgC].GetComponent<TextMeshProUGUI>().text = ManagerMission.managerMission.needCoins.ToString();
                    }
                    else if (img == 3)
                    {
                        textChallenges[imgC].GetComponent<TextMeshProUGUI>().text = ManagerMission.managerMission.needBalls.ToString();
                    }

                    // The suffix is appended after the number, so the text must be assigned above
                    // first.
                    textChallenges[imgC].GetComponent<TextMeshProUGUI>().text += txtChallenge[findIMG[imgC]];
                }//Fin if encontrar img

                else
                {
                    imgChallenges[imgC].transform.GetChild(img).gameObject.SetActive(false);
                }

            }//Fin for img
        }//Fin for imgC

    }// Fin Challenge



    //Cuando las estrellas que se han conseguido aparece el check correspondiente
    void StarsComplete()
    {

        for (int cont = 0; cont < 3; cont++)
        {
            //en return te devuelve true o false si han conseguido el reto 
            if (ManagerPlayer.managerPlayer.starsChallenge[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1, cont])
            {
                starChallenges[cont].transform.GetChild(0).gameObject.SetActive(true);
                starChallenges[cont].transform.GetChild(1).gameObject.SetActive(false);

            }
            else
            {
                starChallenges[cont].transform.GetChild(0).gameObject.SetActive(false);
                starChallenges[cont].transform.GetChild(1).gameObject.SetActive(true);
            }
        }

        TitleLevel();

    }// Fin StarsComple

    void TitleLevel()
    {
        titleMission.text = ManagerLanguage.managerLanguage.buttons[10];
        // "{00:d2}" is argument 0 padded to two digits, so level 7 shows as "LVL. 07".
        titleLevel.text = string.Format("LVL. {00:d2}", ManagerScenes.managerScenes.numLevel);
    }//Fin TitleLevel

    public void InsertChallenge()
    {
        txtChallenge[0] = ManagerLanguage.managerLanguage.challenge[0];
        txtChallenge[1] = " ''";
        txtChallenge[2] = ManagerLanguage.managerLanguage.challenge[1];
        txtChallenge[3] = ManagerLanguage.managerLanguage.challenge[2];

        // txtChallenge must be filled before this call, because ChallengeMission appends from it.
        TypeMission(ManagerMission.managerMission.tipMission);
        StarsComplete();
    }


}
