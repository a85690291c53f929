using UnityEngine;

public class RopeConstruct : MonoBehaviour {
	public bool InPlus;
	public bool InMinus;
}
