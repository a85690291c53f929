using UnityEngine;

/// <summary>
/// Lifts this object only when CurrentBridge is 1.
/// </summary>
public class SetPos : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if (GameManager.Instance.CurrentBridge == 1)
		{
			transform.position += new Vector3(0, 20.0f, 0);
		}
	}
	/// <summary>
	/// OnEnable runs before Start, so the first enable lifts 30 units in total; each later
	/// re-enable adds 10 more.
	/// </summary>
	void OnEnable () {
		if (GameManager.Instance.CurrentBridge == 1)
		{
			transform.position += new Vector3(0, 10.0f, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
