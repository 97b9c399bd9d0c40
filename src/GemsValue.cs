/*
 * Holds the value CollisionBall adds to valueGems when this gem is collected.
 */
using UnityEngine;

public class GemsValue : MonoBehaviour
{
    public float value;
}
