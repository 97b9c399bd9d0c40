/*
 * Parents a "Ball"-tagged object to this platform while it stays in the trigger, so it rides along
 * with the platform, and unparents it to the scene root when it leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovimientoPlataforma : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Ball")
        {
            other.transform.parent = transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Ball")
        {
            other.transform.parent = null;
        }
    }
}
