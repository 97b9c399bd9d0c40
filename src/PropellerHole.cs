/*
 * Launches a ball that stays in its trigger: the first stay frame arms a countdown from time,
 * which drops by one per second; at zero the ball gets an impulse of force along this object's up
 * axis and a sound picked from the object's name.
 */
using UnityEngine;

public class PropellerHole : MonoBehaviour
{
    Rigidbody rbBall;
    public float force;
    public float time;

    private float timeAux;
    private float lastTime = 0f;
    private float cadence = 1f;
    private bool end = true;

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Ball")
        {
            if(end)
            {
                timeAux = time;
                // Nothing resets the countdown when the ball leaves, so a partial wait resumes on
                // the next stay.
                end = false;
            }
            else
            {
                if (timeAux > 0)
                {
                    // With time 2: armed, 2→1 on the next stay frame, 1→0 a second later, launch
                    // on the following stay frame.
                    if (Time.time > lastTime)
                    {
                        lastTime = Time.time + cadence;
                        timeAux--;
                    }
                }
                else
                {
                    // Re-arms at once, so a ball that keeps staying is launched again after
                    // another full countdown.
                    end = true;
                    rbBall = other.gameObject.GetComponent<Rigidbody>();
                    if (gameObject.name.Contains("PropellerHole"))
                    {
                        ManagerAudio.managerAudio.StartSound("boost");
                    }
                    else if (gameObject.name.Contains("PropellerTurbo"))
                    {
                        ManagerAudio.managerAudio.StartSound("dash");
                    }
                    else if (gameObject.name.Contains("Rebote"))
                    {
                        ManagerAudio.managerAudio.StartSound("bounce");
                    }

                    // An impulse changes the ball's velocity at once by force divided by its mass.
                    rbBall.AddForce(transform.up * force, ForceMode.Impulse);
                }
            }         
        }
    }
}
