/*
 * Saves player progress to one binary file under the app's persistent data path and restores it at
 * startup. Guardar copies fields from the player, language, animal, ads and tutorial singletons
 * into a DatosAGuardar snapshot and serializes it. Cargar runs from Start, deserializes the file
 * through DatosAGuardarBinder, writes each field back into the same singletons, then asks the
 * animal and tutorial managers to rebuild from the restored flags. The other managers' singletons
 * must exist whenever a DatosAGuardar is built, because its array sizes are read from them. Play
 * starts a session at world 0, level 0.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using UnityEngine;
using System.IO;
using System;

[System.Serializable]
class DatosAGuardar
{
    /// <summary>
    /// Static initializers run once, when the class is first used, so every snapshot is sized from
    /// numWorldMax and numLevelMax as they were at that moment; ManagerPlayer.managerPlayer must
    /// already be set.
    /// </summary>
    private static int _world = ManagerPlayer.managerPlayer.numWorldMax;
    private static int _level = ManagerPlayer.managerPlayer.numLevelMax;
    /// <summary>
    /// Each level has three challenge flags in _starsChallenge.
    /// </summary>
    private static int _challenge = 3;
    
    //idioma
    public string _language;
   
    //monedas y estrellas
    public float _coinsPlayer, _gemsPlayer, _starsPlayer;

    //mundos desbloqueados
    public bool[] _worldEnabled = new bool[_world];
    /// <summary>
    /// Indexed [world, level]; for example, 3 worlds and 10 levels give 30 entries.
    /// </summary>
    public int[,] _starsGeneral = new int[_world, _level];
    public bool[,,] _starsChallenge = new bool[_world, _level, _challenge];

    //gemas ganadas
    public bool[,,] _gemsWon = new bool[_world, _level, 1];

    //selector de animales
    public int[] _numAnimalsSelected = new int[] { -1, -1, -1, -1, -1 };

    //tiempo del anuncio
    public DateTime[] _timeLocal = new DateTime[2];

    //animales desbloqueados y vistos en coleccion
    public bool[,] _animalsFeatures = new bool[ManagerAnimal.managerAnimal.prefabsAnimals.Length, 2];
    //tutoriales vistos
    public bool[] _tutorialsFeatures = new bool[ManagerTutorials.managerTutorials.prefabsTutorials.Length];
}

//solo se permiten los tipos del fichero de guardado
sealed class DatosAGuardarBinder : SerializationBinder
{
    /// <summary>
    /// The formatter calls this for each type name in the stream. It accepts DatosAGuardar, any
    /// primitive, string or DateTime, and arrays of these; for multidimensional arrays only the
    /// element type is checked. Any other name throws, which aborts Deserialize in Cargar.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(DatosAGuardar).FullName)
        {
            return typeof(DatosAGuardar);
        }

        // Resolves by name alone; an unknown name gives null and falls through to the exception.
        Type type = Type.GetType(typeName);
        Type element = (type != null && type.IsArray) ? type.GetElementType() : type;

        if (element != null && (element.IsPrimitive || element == typeof(string) || element == typeof(DateTime)))
        {
            return type;
        }

        throw new SerializationException("Tipo no permitido: " + typeName);
    }
}

public class ManagerApp : MonoBehaviour
{
    public static ManagerApp managerApp;
    private string rutaArchivo;


    void Awake()
    {
        // Both Cargar and Guardar use this path, so each save overwrites the file that the next
        // start reads.
        rutaArchivo = Application.persistentDataPath + "/fichero.dat";
        // Each Awake replaces the shared instance, so the most recent one is the one other code
        // reaches.
        managerApp = this;
    }

    void Start()
    {
        // In Unity, Start runs after every Awake in the loaded scene, so the other managers in
        // that scene have set their singletons before Cargar reads them.
        Cargar();
    }

    void Cargar()
    {
        // With no file, nothing is loaded and each manager keeps its own defaults.
        if (File.Exists(rutaArchivo)) {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Binder = new DatosAGuardarBinder();
            using FileStream arch = File.Open(rutaArchivo, FileMode.Open);

            // The arrays assigned below replace the managers' arrays by reference. Their
            // dimensions come from the file, not from the current maximums.
            DatosAGuardar datos = (DatosAGuardar)binaryFormatter.Deserialize(arch);

            // Idioma
            ManagerLanguage.managerLanguage.language = datos._language;

            //monedas y estrellas
            ManagerPlayer.managerPlayer.coinsPlayer = datos._coinsPlayer;
            ManagerPlayer.managerPlayer.gemsPlayer = datos._gemsPlayer;
            ManagerPlayer.managerPlayer.starsPlayer = datos._starsPlayer;

            //mundos desbloqueados
            ManagerPlayer.managerPlayer.worldEnabled = datos._worldEnabled;
            ManagerPlayer.managerPlayer.starsGeneral = datos._starsGeneral;
            ManagerPlayer.managerPlayer.starsChallenge = datos._starsChallenge;

            //gemas ganadas
            ManagerPlayer.managerPlayer.gemsWon = datos._gemsWon;

            //selector de animales
            ManagerAnimal.managerAnimal.numAnimalsSelected = datos._numAnimalsSelected;

            //tiempo del anuncio
            ManagerAds.managerAds.timeLocal = datos._timeLocal;

            //animales desbloqueados y vistos
            ManagerAnimal.managerAnimal.animalsFeatures = datos._animalsFeatures;
            //tutoriales vistos
            ManagerTutorials.managerTutorials.tutorialsFeatures = datos._tutorialsFeatures;
            // The stream is closed once all fields are copied; an exception above closes it as it
            // leaves this block.
            arch.Close();

            //cargar animales
            ManagerAnimal.managerAnimal.LoadFeaturesAnimals();
            // Runs after every field is assigned, so both rebuilds read the loaded flags.
            ManagerTutorials.managerTutorials.LoadFeaturesTutorials();
        }
    }

    /// <summary>
    /// File.Create truncates any existing file. The snapshot holds the managers' own array
    /// references, so the values written are the ones present at the moment of the call.
    /// </summary>
    public void Guardar()
    {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        FileStream arch = File.Create(rutaArchivo);

        // The arrays built by the constructor are replaced by the assignments below.
        DatosAGuardar datos = new DatosAGuardar();

        // Idioma
        datos._language = ManagerLanguage.managerLanguage.language;

        //monedas y estrellas
        datos._coinsPlayer = ManagerPlayer.managerPlayer.coinsPlayer;
        datos._gemsPlayer = ManagerPlayer.managerPlayer.gemsPlayer;
        datos._starsPlayer = ManagerPlayer.managerPlayer.starsPlayer;

        //mundos desbloqueados
        datos._worldEnabled = ManagerPlayer.managerPlayer.worldEnabled;
        datos._starsGeneral = ManagerPlayer.managerPlayer.starsGeneral;
        datos._starsChallenge = ManagerPlayer.managerPlayer.starsChallenge;

        //gemas ganadas
        datos._gemsWon = ManagerPlayer.managerPlayer.gemsWon;

        //animales seleccionados
        datos._numAnimalsSelected = ManagerAnimal.managerAnimal.numAnimalsSelected;

        //tiempo del anuncio
        datos._timeLocal = ManagerAds.managerAds.timeLocal;

        //animales desbloqueados y vistos
        datos._animalsFeatures = ManagerAnimal.managerAnimal.animalsFeatures;
        //tutoriales vistos
        datos._tutorialsFeatures = ManagerTutorials.managerTutorials.tutorialsFeatures;

        binaryFormatter.Serialize(arch, datos);
        arch.Close();
    }

    public void Play()
    {
        ManagerAudio.managerAudio.StartSound("acept_tittle_Comenzar");
        ManagerScenes.managerScenes.ChargeScene("WorldsScene");
        // The world and level indices are set after the scene change is requested, in the same
        // call.
        ManagerScenes.managerScenes.numWorld = 0;
        ManagerScenes.managerScenes.numLevel = 0;
    }
}
