/*
 * Turns the object about its local Z axis at velocidadGiro degrees per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateObjectZ : MonoBehaviour
{
    public int velocidadGiro = 15;

    void Update()
    {
        transform.Rotate(0, 0, (velocidadGiro * Time.deltaTime));
    }
}
