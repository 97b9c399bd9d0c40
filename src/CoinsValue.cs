/*
 * Spins a pickup about its Y axis at 180 degrees per second and holds the value CollisionBall adds
 * to valueCoins on collection.
 */
using UnityEngine;

public class CoinsValue : MonoBehaviour
{
    public float value;
    int velocidadGiro = 180;

    void Update()
    {
        transform.Rotate(0, velocidadGiro * Time.deltaTime, 0);
    }

}
