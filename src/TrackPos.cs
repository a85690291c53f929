using UnityEngine;

public class TrackPos : MonoBehaviour {
	private Quaternion rot;
	
	public GameObject pos;

	void Start () {
		rot = transform.rotation;	
	}

	//вывод объекта вагонетка на расстоянии относительно позиции другого объекта
	void LateUpdate () {
		// LateUpdate runs after pos has moved this frame. Only the height follows, 5 units above
		// pos.
		transform.position = new Vector3 (transform.position.x, pos.transform.position.y + 5, transform.position.z);
	}
}
