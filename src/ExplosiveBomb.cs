/*
 * Arms when a ball hits it, counts time down by one per second, then explodes. During the half
 * second before it is destroyed, the first ball inside its trigger loses damage life once.
 */
using UnityEngine;

public class ExplosiveBomb : MonoBehaviour
{
    Rigidbody rbBall;
    public float damage;
    public float time;
    private float lastTime = 0f;
    private float cadence = 1f;
    private bool activated = false;
    private bool exploded = false;
    private bool end = false;

    // Update is called once per frame
    void Update()
    {
        if (activated)
        {
            Debug.Log("BOMBA ACTIVADA");

            if (time > 0)
            {
                // The first decrement is immediate, so time 3 explodes about 2 s after arming: 3→2
                // at once, 2→1 at 1 s, 1→0 at 2 s.
                if (Time.time > lastTime)
                {
                    lastTime = Time.time + cadence;
                    time--;
                }
            }
            else
            {
                exploded = true;
                Destroy(gameObject, 0.5f);
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ball")
        {
            activated = true;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Ball" && exploded && !end)
        {
            end = true;
            other.GetComponent<LifeBall>().ChangeLife(-damage);
        }
    }
}
