/*
 * Reports trigger entries to GameManager by tag: Truck and Mixer call Win, while Load, Cell and
 * Zoo call LoadGruz with 1, 2 or 3.
 */
using UnityEngine;

public class TruckCollider : MonoBehaviour {

	void OnTriggerEnter(Collider col){
		if (col.CompareTag ("Truck")) {
			GameManager.Instance.Win ();
			Debug.Log ("ENTER");
		} else if (col.CompareTag ("Mixer")) {
			GameManager.Instance.Win ();
		} else if (col.CompareTag ("Load")) {
			GameManager.Instance.LoadGruz (1);

		} else if (col.CompareTag ("Cell")) {
			GameManager.Instance.LoadGruz (2);
		} else if (col.CompareTag ("Zoo")) {
			GameManager.Instance.LoadGruz (3);
		}
	}

	void OnTriggerExit(Collider col){
	}
}
