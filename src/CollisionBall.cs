/*
 * Handles each contact an animal ball has with the level: scoring at the goal, collecting coins
 * and gems, spike damage, impact sounds and falling off the platform. It shares the ball's
 * LifeBall component and checks its death flag, so a ball that has already died is not counted out
 * of ManagerMission.ballsInScene a second time here. Each coin starts a CoinCountdown coroutine
 * that cycles through four pitches and resets the streak after three quiet seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollisionBall : MonoBehaviour
{
    private GameObject parentBallLife;
    private LifeBall ballLife;
    private string animalType;
    /// <summary>
    /// Set once the goal trigger is reached; it silences the bad-fall sound when the ball later
    /// drops off the platform.
    /// </summary>
    private bool animalWon;

    public int coinStreak;
    private IEnumerator coinCounter;
    public AudioClip coinClip;

    /// <summary>
    /// Shared by both spike tags: while set, any further spike hit is ignored until OnCollisionExit
    /// clears it, so one contact deals damage once.
    /// </summary>
    private bool damage;

    // Start is called before the first frame update
    void Start()
    {
        parentBallLife = transform.parent.gameObject;
        ballLife = gameObject.GetComponent<LifeBall>();

        // Instantiate appends "(Clone)" to the prefab name, so only spawned copies match; any
        // other name leaves animalType null.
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

    private void OnTriggerExit(Collider other)
    {
        // Dead balls are skipped because LifeBall.CanvasLife already removes those from
        // ballsInScene.
        if (other.gameObject.tag == "ColliderPlataform" && !ballLife.death)
        {
            ManagerMission.managerMission.ballsInScene -= 1;

            if(parentBallLife.gameObject.tag.Contains("PreBall"))
            {
                // The bad-fall sound always uses the jirafa sound set, whatever the animal.
                if(!animalWon)
                {
                    ManagerAudio.managerAudio.StartAnimalSound("jirafa", "caida_mala");
                }
                PositionPreBall1();
            }
            else
            {
                Destroy(gameObject, 5);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ColliderGoal")
        {
            ManagerMission.managerMission.bagBalls += 1;
            animalWon = true;
            ManagerAudio.managerAudio.StartAnimalSound(animalType, "caida_buena");
            if(parentBallLife.gameObject.tag == "PreBall/PreBall1")
            {
                PositionPreBall1();
            }
        }
        else if (other.gameObject.tag == "Coins")
        {
            coinStreak += 1;
            // The current streak is passed in so the coroutine can tell after its wait whether
            // another coin arrived.
            StartCoroutine(CoinCountdown(coinStreak));
            ManagerMission.managerMission.bagCoins += 1;
            ManagerMission.managerMission.valueCoins += other.GetComponent<CoinsValue>().value;
            other.gameObject.SetActive(false);
        }
        else if (other.gameObject.tag == "Gems")
        {
            ManagerAudio.managerAudio.StartSound("gem");
            ManagerMission.managerMission.bagGems += 1;
            ManagerMission.managerMission.valueGems += other.GetComponent<GemsValue>().value;

            // numWorld and numLevel are 1-based, so world 2 level 3 marks [1, 2, 0];
            // ControllerGemCoin reads this flag when a level loads.
            ManagerPlayer.managerPlayer.gemsWon[ManagerScenes.managerScenes.numWorld - 1, ManagerScenes.managerScenes.numLevel - 1, 0] = true;
           
            other.gameObject.SetActive(false);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Spike01" && !ballLife.death && !damage)
        {
            ManagerAudio.managerAudio.StartAnimalSound(animalType, "daño");
            ballLife.ChangeLife(-collision.gameObject.GetComponent<DamageSpike>().damage);
            damage = true;
        }
        else if(collision.gameObject.tag == "Spike02" && !ballLife.death && !damage)
        {
            // Subtracting the whole remaining life takes it to exactly 0, which LifeBall treats as
            // death.
            ballLife.ChangeLife(-ballLife.life);
            damage = true;
        }
        else if(collision.gameObject.tag == "Rock")
        {
            ManagerAudio.managerAudio.StartSound("collision_roca");            
        }
        else if (collision.gameObject.tag == "Box")
        {
            ManagerAudio.managerAudio.StartSound("collision_caja");
        }
        else if (collision.gameObject.tag == "Fence")
        {
            ManagerAudio.managerAudio.StartSound("collision_valla");
        }
        else if (collision.gameObject.tag == "Tree")
        {
            ManagerAudio.managerAudio.StartSound("tree");
        }
        else if (collision.gameObject.tag == "Jarron")
        {
            ManagerAudio.managerAudio.StartSound("jarron");
        }
        else if (collision.gameObject.tag == "Seto")
        {
            ManagerAudio.managerAudio.StartSound("seto");
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Spike01" && !ballLife.death && damage)
        {
            damage = false;
        }
        else if (collision.gameObject.tag == "Spike02" && !ballLife.death && damage)
        {
            damage = false;
        }
    }



    /// <summary>
    /// Delayed destroy, reached from the goal, from falling off the platform and from LifeBall on
    /// death.
    /// </summary>
    public void PositionPreBall1()
    {
        Destroy(gameObject, 2);
    }

    /// <summary>
    /// The first coin (streak 1) plays coin_B, then coin_C#, coin_D, and the fourth coin_A_grave,
    /// repeating every four.
    /// </summary>
    private IEnumerator CoinCountdown(int lastCoinStreak)
    {
        if(coinStreak % 4 == 0)
        {
            ManagerAudio.managerAudio.StartSound("coin_A_grave");
        }
        else if (coinStreak % 4 == 1)
        {
            ManagerAudio.managerAudio.StartSound("coin_B");
        }
        else if (coinStreak % 4 == 2)
        {
            ManagerAudio.managerAudio.StartSound("coin_C#");
        }
        else if (coinStreak % 4 == 3)
        {
            ManagerAudio.managerAudio.StartSound("coin_D");
        }
        else
        {
            Debug.Log(coinStreak % 4);
        }

        yield return new WaitForSeconds(3);

        // Coins at 0 s and 2 s give streaks 1 and 2; at 3 s the first wait sees 1 ≠ 2 and keeps
        // the streak, at 5 s the second sees 2 = 2 and resets it.
        if (lastCoinStreak == coinStreak)
        {
            
            coinStreak = 0;
        }
    }
}
