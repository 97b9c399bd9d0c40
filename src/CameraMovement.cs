/*
 * Eases the camera each frame toward a point just behind and above a tagged ball once the tutorial
 * has ended, and otherwise, or while goBack is set, back to its starting position; each frame
 * covers 6% of the remaining offset on each axis.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

    public static CameraMovement cameraMovement;
    private Transform target;
    private float speed = 0.06f;
    private float distanceForward = 0.3f;
    private float distanceUp = 0.1f;
    private Vector3 initPos = Vector3.zero;
    [HideInInspector]
    public bool goBack;

    // Use this for initialization
    void Start () {
        target = GameObject.FindGameObjectWithTag("PreBall/PreBall1").GetComponent<Transform>();
        cameraMovement = this;
        initPos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        if (!goBack && ManagerTutorials.managerTutorials.endTuto)
        {
            // Example: 2 units right of the target, the camera moves 0.06 * 2 = 0.12 left this
            // frame; Translate moves along the camera's own axes while the offsets are measured in
            // world coordinates.
            transform.Translate(Vector3.left * speed * (transform.position.x - target.position.x));
            transform.Translate(Vector3.back * speed * (transform.position.z - (target.position.z - distanceForward)));
            transform.Translate(Vector3.down * speed * (transform.position.y - (target.position.y + distanceUp)));
        }
        else
        {
            transform.Translate(Vector3.left * speed * (transform.position.x - initPos.x));
            transform.Translate(Vector3.back * speed * (transform.position.z - initPos.z));
            transform.Translate(Vector3.down * speed * (transform.position.y - initPos.y));
        }
    }
}
