/*
 * Each physics step, sets this object's rotation to the one that turns the target's starting
 * position vector into its current one, both measured from the world origin.
 */
using UnityEngine;

public class RotationPlataform : MonoBehaviour {

	#region Variables
		Transform target;
		Vector3 init = Vector3.zero;
	#endregion

	#region Init 
		void Start () 
		{
			// The tagged target must exist when Start runs.
			target = GameObject.FindGameObjectWithTag("PlataformTarget").GetComponent<Transform>();
			init = target.position;
		}
	#endregion

	#region Actions
		void FixedUpdate()
        {
		    Quaternion rotation = Quaternion.FromToRotation(init, target.position);
		    transform.rotation = rotation;
		}
	#endregion
}
