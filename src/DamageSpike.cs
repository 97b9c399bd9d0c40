/*
 * Holds the life a Spike01 contact removes; CollisionBall passes it negated to
 * LifeBall.ChangeLife.
 */
using UnityEngine;

public class DamageSpike : MonoBehaviour
{
   public float damage;
}
