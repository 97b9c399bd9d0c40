/*
 * Scrolls the renderer's main texture horizontally, moving the offset by velocidad for every
 * second since the game started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scroll : MonoBehaviour
{
    public float velocidad;

    void Update()
    {
        gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(Time.time * velocidad, 0);
    }
}
