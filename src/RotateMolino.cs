/*
 * Spins the object about local Z at 30 degrees per second while girar is true. The "mill" sound
 * starts on the first spinning frame only, because playingSound is never reset after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateMolino : MonoBehaviour
{
    [HideInInspector] public bool girar;
    public bool playingSound;
    int velocidadGiro = 30;

    void Start()
    {
        girar = false;
        playingSound = false;
    }

    void Update()
    {
        if (girar)
        {
            if (!playingSound)
            {
                ManagerAudio.managerAudio.StartSound("mill");
                playingSound = true;
            }
            transform.Rotate(0, 0, velocidadGiro * Time.deltaTime);
        }
    }
}
