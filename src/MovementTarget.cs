/*
 * Moves this object across the XZ plane by the phone gyroscope's rotation rate, clamped to a
 * square of plus or minus 7 units. FixedUpdate first switches the gyroscope on. It then waits for
 * a rotation large enough to count as calibrated, and only after that moves the object each
 * physics step. Calibrate restores the start position and repeats the wait.
 */
using UnityEngine;

public class MovementTarget : MonoBehaviour {
	#region Variables
		/// <summary>
		/// Captured once in Start; Calibrate puts the object back here.
		/// </summary>
		Vector3 posIni;
		bool isCalibrated;

		Vector3 dir = Vector3.zero;
		float speed = 0.1f;

		float limitXPos = 7;
		float limitXNeg = -7;
		float limitZPos = 7;
		float limitZNeg = -7;
	#endregion

	#region Init 
		// Use this for initialization
		void Start () 
		{
			posIni = transform.position;
		}
	#endregion
	
	#region Actions
		// Update is called once per frame
		void FixedUpdate () 
		{
			if (!Input.gyro.enabled)
			{
				Input.gyro.enabled = true;
			} 
			else
			{
				dir.x = Input.gyro.rotationRate.y;
				dir.z = - Input.gyro.rotationRate.x;

				if(!isCalibrated)
				{
					// The distance equals dir's length, so movement only begins once the rotation
					// rate reaches 0.5; e.g. rates of 0.3 and 0.4 give exactly 0.5 and set the
					// flag.
					if(Vector3.Distance(transform.position, transform.position + dir) >= 0.5f)
					{
						isCalibrated = true;
					}
				}
				else
				{
					// E.g. a rotation rate of 2 moves the object 0.2 units this step.
					transform.position = transform.position + dir * speed;
					Limits();
				}			
			}
		}

		public void Calibrate()
		{
			isCalibrated = false;
			Input.gyro.enabled = false;
			transform.position = posIni;
			dir.x = 0; 
			dir.z = 0;
			Input.gyro.enabled = true;
		}

		/// <summary>
		/// Clamps world x and z to the limits and zeroes that axis of dir; dir is read again from
		/// the gyroscope on the next step.
		/// </summary>
		void Limits()
		{
			if(transform.position.z > limitZPos)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, limitZPos);
				dir.z = 0;
			}
			if(transform.position.z < limitZNeg)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, limitZNeg);
				dir.z = 0;				
			}
			if(transform.position.x > limitXPos)
			{
				transform.position = new Vector3(limitXPos, transform.position.y, transform.position.z);
				dir.x = 0;
			}
			if(transform.position.x < limitXNeg)
			{
				transform.position = new Vector3(limitXNeg, transform.position.y, transform.position.z);
				dir.x = 0;
			}
		}

	#endregion
}
