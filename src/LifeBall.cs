/*
 * Tracks a ball's life and shows it on a slider canvas, the first child of the ball's parent,
 * hidden until life changes and again three seconds later. ChangeLife adjusts and clamps life and
 * sets death at zero. The CanvasLife coroutine then destroys a dead ball and removes it from
 * ballsInScene. The static lifeBall points at whichever instance ran Start last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LifeBall : MonoBehaviour
{
    public static LifeBall lifeBall; 
    private string animalType;

    [HideInInspector] public float life;
    public float lifeMax;
    private GameObject parentBallLife;
    private Slider sliderLife;
    private GameObject canvasLife;
    [HideInInspector] public bool death;

    // Start is called before the first frame update
    void Start()
    {
        lifeBall = this;

        parentBallLife = transform.parent.gameObject;
        // Expects the parent's first child to be the canvas and the canvas's first child to hold
        // the Slider.
        canvasLife = parentBallLife.transform.GetChild(0).gameObject;
        sliderLife = canvasLife.transform.GetChild(0).gameObject.GetComponent<Slider>();

        life = lifeMax;
        sliderLife.maxValue = lifeMax;

        canvasLife.SetActive(false);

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
        // The canvas is a sibling, not a child, so it is moved by hand each frame to 0.05 above
        // the ball.
        canvasLife.transform.position = new Vector3(transform.position.x, transform.position.y + 0.05f, transform.position.z);
    }

    public void ChangeLife(float _valor)
    {
        // A dead ball takes no more damage, so it leaves ballsInScene once.
        if (death)
        {
            return;
        }

        if (_valor <= 0)
        {
            // Zero counts as damage too; integer Random.Range excludes its upper bound, so this
            // picks "daño1" or "daño2".
            ManagerAudio.managerAudio.StartAnimalSound(animalType, "daño" + Random.Range(1, 3));
        }

        canvasLife.SetActive(true);

        life += _valor;

        sliderLife.value = life;

        // Clamping comes after the slider update: with lifeMax 100 and life 90, ChangeLife(20)
        // gives 110 before it is cut back to 100.
        if (life > lifeMax)
        {
            life = lifeMax;
        }
        // With life 30, ChangeLife(-30) gives 0, which already counts as death.
        if (life <= 0)
        {
            death = true;           
        }

        StartCoroutine("CanvasLife");
    }

    private IEnumerator CanvasLife()
    {
        if (death)
        {
            if (gameObject.tag == "preBall1")
            {
               gameObject.GetComponent<CollisionBall>().PositionPreBall1();
            }
            else
            {
                Destroy(gameObject, 2);
                yield return new WaitForSeconds(1f);               
                // The count drops one second after death, before the destroy scheduled at two
                // seconds removes the object.
                ManagerMission.managerMission.ballsInScene -= 1;
            }
        }
        yield return new WaitForSeconds(3f);
        canvasLife.SetActive(false);
    }
}
