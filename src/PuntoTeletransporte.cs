/*
 * When a "Ball"-tagged collider enters this trigger, plays the "remolino" sound and moves the ball
 * to destino's position without changing its rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuntoTeletransporte : MonoBehaviour
{
    public Transform destino;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Ball")
        {
            ManagerAudio.managerAudio.StartSound("remolino");
            other.transform.position = destino.position;
        }
    }

}
