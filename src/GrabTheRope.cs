using UnityEngine;

public class GrabTheRope : MonoBehaviour {
	public GameObject[] cilindre;
	public bool Grab;
}
