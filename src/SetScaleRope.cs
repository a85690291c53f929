/*
 * Keeps this object facing Target and grows or shrinks its local Z scale each physics step,
 * depending on what a ray from center toward Target hits first.
 */
using UnityEngine;

public class SetScaleRope : MonoBehaviour {

	public GameObject Target;
    public GameObject Rope;
    public Transform center;
    public float speedScale;
	// Use this for initialization
	void Start () {
    }
	
	void FixedUpdate () {
        transform.LookAt(Target.transform);
        RaycastHit hit;
        Vector3 direction = -center.position + Target.transform.position;
        if (Physics.Raycast(center.position, direction, out hit, 100))
        {
            if (hit.collider.gameObject == Rope)
            {
                // Ray blocked by Rope: shorten at speedScale units per second.
                transform.localScale += new Vector3(0, 0, -speedScale * Time.deltaTime);
            }

            if (hit.collider.gameObject == Target)
            {
                transform.localScale += new Vector3(0, 0, speedScale * Time.deltaTime);
            }
        }

    }
}
