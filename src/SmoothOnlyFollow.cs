/*
 * Moves this object to target, snapping or easing with Lerp per isSmooth, in Update normally or in
 * FixedUpdate when isFixed is set.
 */
using UnityEngine;

public class SmoothOnlyFollow : MonoBehaviour {

    public Transform target;
    public bool isFixed;
    public float distance;

	//smooth param
    public float mult = 1f;
    public bool isSmooth = true;
    public float minSqrDistance = 0.1f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
    void Update()
    {
        // Paused time also stops the snap.
        if (!isFixed && Time.timeScale > 0f)
        {
            if (isSmooth)
            {
                // Closes the fraction mult*deltaTime of the gap: mult 1 at 60 fps moves about 1/60
                // per frame.
                transform.position = Vector3.Lerp(transform.position, target.position, mult * Time.deltaTime);
            }
            else
            {
                transform.position = target.position;
            }
        }
    }

    void FixedUpdate()
    {
        if (isFixed)
        {
            if (isSmooth)
            {
                transform.position = Vector3.Lerp(transform.position, target.position, mult * Time.fixedDeltaTime);
            }
            else
            {
                transform.position = target.position;
            }
        }
    }
}
