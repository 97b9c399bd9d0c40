/*
 * Loads the game's localized text and hands it to the animal and tutorial prefabs. A single
 * instance survives scene loads. Start picks a language code from the system language if none is
 * set, then calls LoadFileLanguage. That method reads four text files from StreamingAssets for
 * that code, and GetText splits them into the public arrays. GetText then copies names,
 * descriptions and tutorial texts into the prefabs' FeaturesBall and FeaturesTutorials components
 * and calls ChangeLanguage.ResetLanguage. Calling LoadFileLanguage again with another code reloads
 * every array in place.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ManagerLanguage : MonoBehaviour
{
    /// <summary>
    /// Awake keeps the first instance and destroys any later copy, so other scripts always read the
    /// text arrays through this reference.
    /// </summary>
    public static ManagerLanguage managerLanguage;

    [HideInInspector]
    public string language;                            //Almacena la información del idioma

    private string txtAnimals;
    private string txtTutorials;
    private string txtButtons;
    private string txtOthers;

    [HideInInspector]
    public string[,] animals;
    [HideInInspector]
    public string[] tutorials;
    [HideInInspector]
    public string[] buttons;
    [HideInInspector]
    public string[] worlds;
    [HideInInspector]
    public string[] winnerORgameover;
    [HideInInspector]
    public string[] challenge;
    [HideInInspector]
    public string[] rewardAnimal;

    private bool isSizeArray;                          //Verifica si los 'array' se han definido @.@'

    //-----------------------------------------
    //Métodos
    //-----------------------------------------

    private void Awake()
    {
        if (managerLanguage == null)
        {
            managerLanguage = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Runs only while no language has been chosen; a code set before Start is loaded as it
        // stands. Any system language other than Spanish, French or German falls back to "EN".
        if (language == string.Empty)  //Si aún no se define el idioma
        {
            //----- AUTOIDIOMA -----

            if (Application.systemLanguage == SystemLanguage.Spanish)       //Si el sistema es español
            {
                language = "ES";
            }
            else if (Application.systemLanguage == SystemLanguage.French)   //Si el sistema es franges
            {
                language = "FR";
            }
            else if (Application.systemLanguage == SystemLanguage.German)   //Si el sistema es alemán
            {
                language = "DE";
            }
            else
            {
                language = "EN";
            }
        }

        LoadFileLanguage(language);    //Llamado o inserción del texto segun el idioma
    }

    public void LoadFileLanguage(string _language)
    {
        // Writes to the shared instance rather than this object, so the stored code and the arrays
        // stay on the singleton.
        managerLanguage.language = _language;

        //Define el tamaño del array, dependiendo de los elementos instanciados
        if (!isSizeArray)
        {
            // The first call takes its sizes from the prefab counts of ManagerAnimal and
            // ManagerTutorials, so those singletons must exist by then. Later calls reuse the same
            // arrays and overwrite entries, which holds only while the prefab counts stay the
            // same.
            animals = new string[ManagerAnimal.managerAnimal.prefabsAnimals.Length, 2];
            tutorials = new string[ManagerTutorials.managerTutorials.prefabsTutorials.Length];
            buttons = new string[11];

            isSizeArray = true;
        }

        //Cargan el txt según el idioma seleccionado en la carpeta StreamingAsset
        var pathAnimals = Application.streamingAssetsPath + "/TextsLanguages/" + _language + "/TextAnimals.txt";
        // For example, "FR" gives ".../TextsLanguages/FR/TextTutorials.txt"; the four file names
        // are the same for every language folder.
        var pathTutorials = Application.streamingAssetsPath + "/TextsLanguages/" + _language + "/TextTutorials.txt";
        var pathButtons = Application.streamingAssetsPath + "/TextsLanguages/" + _language + "/TextButtons.txt";
        var pathOthers = Application.streamingAssetsPath + "/TextsLanguages/" + _language + "/TextOthers.txt";

        var reader = new WWW(pathAnimals);
        // Spins until the read finishes, blocking the frame; the files are read one after another
        // and each reader is disposed before the next is created.
        while (!reader.isDone) { }
        txtAnimals = reader.text;
        reader.Dispose();

        reader = new WWW(pathTutorials);
        while (!reader.isDone) { }
        txtTutorials = reader.text;
        reader.Dispose();

        reader = new WWW(pathButtons);
        while (!reader.isDone) { }
        txtButtons = reader.text;
        reader.Dispose();

        reader = new WWW(pathOthers);
        while (!reader.isDone) { }
        txtOthers = reader.text;
        reader.Dispose();

        GetText();  //Obtenemos el texto del archivo anterior según el idioma
    }

    public void GetText()
    {
        int index;

        // Line 0 of every file is skipped as a header. Lines past the fixed-size arrays, such as
        // the empty entry that a trailing newline leaves, are not read.
        string[] languagesAnimals = txtAnimals.Split('\n');
        index = 0;
        for (int i = 1; i < languagesAnimals.Length && index < managerLanguage.animals.GetLength(0); i++)
        {
            // Each animal row needs at least one ';'. For example, "Fox;Lives in woods" gives
            // animals[i,0] = "Fox" and animals[i,1] = "Lives in woods". A row without ';' throws
            // on index 1, and fields after the second are dropped.
            string[] spliterAnimals = languagesAnimals[i].Split(';');

            managerLanguage.animals[index, 0] = spliterAnimals[0];
            managerLanguage.animals[index, 1] = spliterAnimals[1];
            index++;
        }

        string[] languagesTutorials = txtTutorials.Split('\n');
        index = 0;
        for (int i = 1; i < languagesTutorials.Length && index < managerLanguage.tutorials.Length; i++)
        {
            managerLanguage.tutorials[index] = languagesTutorials[i];
            index++;
        }

        string[] languagesButtons = txtButtons.Split('\n');
        index = 0;
        for (int i = 1; i < languagesButtons.Length && index < managerLanguage.buttons.Length; i++)
        {
            managerLanguage.buttons[index] = languagesButtons[i];
            index++;
        }

        string[] languagesOthers = txtOthers.Split('\n');
        index = 0;
        for (int i = 1; i < languagesOthers.Length; i++)
        {
            if(index == 0)
            {
                managerLanguage.worlds = languagesOthers[i].Split(';');
            }
            else if(index == 1)
            {
                managerLanguage.winnerORgameover = languagesOthers[i].Split(';');
            }
            else if(index == 2)
            {
                managerLanguage.challenge = languagesOthers[i].Split(';');
            }
            else if(index == 3)
            {
                managerLanguage.rewardAnimal = languagesOthers[i].Split(';');
            }

            index++;
        }


        //Inserción del Texto
        InsertTextAnimal();
        // The prefabs are filled before ResetLanguage runs, so at that point every array and
        // prefab already holds the new language.
        InsertTextTutorials();
        ChangeLanguage.changeLanguage.ResetLanguage();
    }

    //Método que asigna el texto al archivo
    public void InsertTextAnimal()
    {
        for (int i = 0; i < ManagerAnimal.managerAnimal.prefabsAnimals.Length; i++)
        {
            // Row i goes to prefab i, so the order of rows in TextAnimals.txt must match the order
            // of prefabsAnimals.
            ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().nameAnimal = managerLanguage.animals[i, 0];
            ManagerAnimal.managerAnimal.prefabsAnimals[i].GetComponent<FeaturesBall>().descriptionAnimal = managerLanguage.animals[i, 1];
        }
    }

    public void InsertTextTutorials()
    {
        for (int i = 0; i < ManagerTutorials.managerTutorials.prefabsTutorials.Length; i++)
        {
            ManagerTutorials.managerTutorials.prefabsTutorials[i].GetComponent<FeaturesTutorials>().textTutorial = managerLanguage.tutorials[i];
        }
    }
}
