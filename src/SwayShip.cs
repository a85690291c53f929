/*
 * Rocks this object around the angles in eulerBase with one sine per axis, each with a random
 * phase, and eases its rotation toward that target with Slerp every physics step.
 */
using UnityEngine;

public class SwayShip : MonoBehaviour {

    public Vector3 eulerBase;
    public Vector3 euler;
    public Quaternion rotation;
    public float ft;
    public float sin;
    public float multSin = 1f;
    public float multSlerp = 1f;

    public float offsetX;
    public float offsetY;
    public float offsetZ;

    Rigidbody rb;

	// Use this for initialization
	void Start () 
    {
        // Phase offsets between -0.5 and 0.5 keep the axes from swinging in step.
        offsetX = Random.value - 0.5f;
        offsetY = Random.value - 0.5f;
        offsetZ = Random.value - 0.5f;

        if(rb == null)
            rb = GetComponent<Rigidbody>();
	}

	void FixedUpdate ()
    {
        ft = Time.fixedTime;

        sin = Mathf.Sin((ft + offsetX) * multSin);
        // eulerBase.x 5 swings the x angle between -5 and 5 degrees.
        euler.x = eulerBase.x * sin;

        sin = Mathf.Sin((ft + offsetY) * multSin);
        euler.y = eulerBase.y * sin;

        sin = Mathf.Sin((ft + offsetZ) * multSin);
        euler.z = eulerBase.z * sin;

        rotation = Quaternion.Euler(euler);

        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.fixedDeltaTime * multSlerp);
	}
}
