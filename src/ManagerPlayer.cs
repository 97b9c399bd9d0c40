using UnityEngine;

/// <summary>
/// Persistent store of coins, gems, stars and progress, indexed by world-1 and level-1.
/// </summary>
public class ManagerPlayer : MonoBehaviour
{
    public static ManagerPlayer managerPlayer;

    [HideInInspector]
    public float coinsPlayer;                //Almacena la información del número de monedas del jugador
    [HideInInspector]
    public float gemsPlayer;                 //Almacena la información del número de gemas
    [HideInInspector]
    public float starsPlayer;                //Almacena la información del número de estrellas consigidas

    //-----------------------------------------
    //Por el momento método escalar
    //-----------------------------------------
    [HideInInspector]
    private static int worldMax = 10;        //Mundos que manejará en el juego
    private static int levelMax = 20;        //Máximo de niveles
    private static int challenge = 3;        //Número de retos por mundo y nivel

    //-----------------------------------------
    //Aquí va la información del progreso del jugador
    //-----------------------------------------
    [HideInInspector]
    public int numWorldMax;                  //Número máximo de mundos
    [HideInInspector]
    public int numLevelMax;                  //Número máximo de niveles
    [HideInInspector]
    public int[,] starsGeneral = new int[worldMax, levelMax];                   //Manejo de estrellas en esta tabla, teniendo la información del mundo(desde donde se mandan los números) y el nivel o mision
    [HideInInspector]
    public bool[,,] starsChallenge = new bool[worldMax, levelMax, challenge];   //Manejo de estrellas en esta tabla, teniendo la información del mundo(desde donde se mandan los números) y el nivel o mision
    [HideInInspector]
    public bool[,,] gemsWon = new bool[worldMax, levelMax, 1];                  //Manejo de gemas en esta tabla, teniendo la información del mundo(desde donde se mandan los números) y el nivel o mision

    //-----------------------------------------
    //Aquí va la información para los tutoriales
    //-----------------------------------------
    [HideInInspector]
    public bool[] viewTotu = new bool[20];

    //-----------------------------------------
    //Aquí va la información del progreso Global del jugador
    //-----------------------------------------
    [HideInInspector]
    public bool[] worldEnabled = new bool[worldMax];                            //Bolleano que permite acceder a los mundos

    //-----------------------------------------
    //Metodos
    //-----------------------------------------
    private void Awake()
    {
        // The first instance survives scene loads; later copies are destroyed so the progress data
        // is never duplicated.
        if (managerPlayer == null)
        {
            managerPlayer = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        // Runs before the duplicate check takes effect, so a copy being destroyed also sets these,
        // with the same values.
        numWorldMax = worldMax;
        numLevelMax = levelMax;
    }
}
