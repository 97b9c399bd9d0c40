/*
 * Moves this object each frame from the Horizontal and Vertical input axes at 7 units per second,
 * then clamps its world x and z to plus or minus 7.
 */
using UnityEngine;

public class MovimientoTeclado : MonoBehaviour {
    #region Variables
        float speed = 7f;

		float limitXPos = 7;
		float limitXNeg = -7;
		float limitZPos = 7;
		float limitZNeg = -7;
    #endregion



    #region Actions

        void Update () 
        {
            float posX = Input.GetAxis("Horizontal");
            float posZ = Input.GetAxis("Vertical");

            // Translate works in the object's local space here, so the moves follow its rotation;
            // with axis 1 at 60 frames per second a frame moves about 0.117 units.
            gameObject.transform.Translate(posZ * Vector3.forward * speed * Time.deltaTime);
            gameObject.transform.Translate(posX * Vector3.right * speed * Time.deltaTime);

			Limits();

        }
		/// <summary>
		/// Clamps the world position after the local moves, so the object can still slide along an
		/// edge.
		/// </summary>
		void Limits()
		{
			if(transform.position.z > limitZPos)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, limitZPos);
			}
			if(transform.position.z < limitZNeg)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, limitZNeg);				
			}
			if(transform.position.x > limitXPos)
			{
				transform.position = new Vector3(limitXPos, transform.position.y, transform.position.z);
			}
			if(transform.position.x < limitXNeg)
			{
				transform.position = new Vector3(limitXNeg, transform.position.y, transform.position.z);
			}
		}

    #endregion
}
