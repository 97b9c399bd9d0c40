/*
 * Plays a spawned animal ball's entrance. Once the selection has finished instantiating and the
 * tutorial has ended, it hides the ball (child 0), shows the model (child 1), fires the model's
 * "start" trigger with a greeting, then spawns a particle effect. When the effect stops it swaps
 * the ball back in. That swap sets fin, which stops Update, ends the black panel animation and
 * sends the camera back.
 */
using UnityEngine;

public class EffectBall : MonoBehaviour
{
    public ParticleSystem particles;
    private ParticleSystem particlesInstantiate;
    private Transform ball;
    private Transform modelBall;
    private Animator animModel;
    /// <summary>
    /// True only once the ball is shown again; until then Update rechecks everything each frame.
    /// </summary>
    private bool fin;
    private bool initParticles;
    private bool endParticles;
    private bool initAnim;
    private bool endAnim;
    private string animalType;

    // Start is called before the first frame update
    void Start()
    {
        animModel = GetComponent<Animator>();
        ball = transform.GetChild(0);
        modelBall = transform.GetChild(1);
        animModel = modelBall.GetComponent<Animator>();

        switch (gameObject.name)
        {
            case "preBall_01_Guepardo(Clone)":
                animalType = "guepardo";
                break;
            case "preBall_02_Gacela(Clone)":
                animalType = "impala";
                break;
            case "preBall_03_Cebra(Clone)":
                animalType = "cebra";
                break;
            case "preBall_04_Leon(Clone)":
                animalType = "leon";
                break;
            case "preBall_05_Jira(Clone)":
                animalType = "jirafa";
                break;
            case "preBall_06_Coco(Clone)":
                animalType = "cocodrilo";
                break;
            case "preBall_07_Gorila(Clone)":
                animalType = "gorila";
                break;
            case "preBall_08_Elefante(Clone)":
                animalType = "elefante";
                break;
            case "preBall_09_Lemur(Clone)":
                animalType = "lemur";
                break;
            case "preBall_10_Flamenco(Clone)":
                animalType = "flamenco";
                break;
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (ManagerAnimalSelection.managerAnimalSelection.instantiate && ManagerTutorials.managerTutorials.endTuto && !fin)
        {
            // Runs every frame of the sequence, which also keeps fin false until the final swap.
            EnabledAndDisabledObjects(false);

            if (!initAnim)
            {
                animModel.SetTrigger("start");
                ManagerAudio.managerAudio.StartAnimalSound(animalType, "saludo");
                initAnim = true;
            }
            else
            {
                // endAnim is set once the model's base layer is no longer in a state named
                // "Start".
                if(!animModel.GetCurrentAnimatorStateInfo(0).IsName("Start"))
                {
                    endAnim = true;
                }
            }

            if (endAnim)
            {
                InstantiateParticles();
            }
        }
    }

    void InstantiateParticles()
    {
        if (!initParticles)
        {
            // Parented to this object so it follows the ball and is destroyed with it.
            particlesInstantiate = Instantiate(particles, gameObject.transform);
            particlesInstantiate.Play();
            initParticles = true;
        }
        else
        {
            if (!particlesInstantiate.isPlaying)
            {
                endParticles = true;              
            }
        }

        if(endParticles)
        {
            Destroy(particlesInstantiate.gameObject, 0);
            EnabledAndDisabledObjects(true);            
        }
    }

    void EnabledAndDisabledObjects(bool isActivated)
    {
        ball.gameObject.SetActive(isActivated);
        modelBall.gameObject.SetActive(!isActivated);
        fin = isActivated;
        if(fin)
        {
            PanelsBlackAnimation.panelsBlackAnimation.EndAnimationPanels(true);
            CameraMovement.cameraMovement.goBack = true;
        }
    }

    /// <summary>
    /// On the next Update that passes the start conditions, an effect not yet created is created
    /// and destroyed in the same frame, and the ball is shown.
    /// </summary>
    public void Skip()
    {
        endAnim = true;
        endParticles = true;
    }
}
