/*
 * Drives a crane model each frame: the platform turns about its vertical axis, the hook turns
 * about its z axis, the rope lengthens or shortens by scaling its z axis within two limits, the
 * hook base slides toward one of two markers, and the tower base slides toward a chosen marker.
 * The control fields come from cross-platform input axes or from the public setters. Update scales
 * each of them by Time.deltaTime, so movement speed does not depend on frame rate.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class TowerCraneControl : MonoBehaviour {
    
	[Header ("Элементы крана")]
	public GameObject baseCrane;
	public GameObject platformCrane;
	public GameObject hook;
	public GameObject hookBase;
	public GameObject hookRope;
	[Header ("Границы движения")]
	public GameObject[] baseMoves;
	public GameObject[] hookMoves;
    [Header("Параметры движения")]
    public float speedRotBase;
	public float speedMoveBase;
	public float speedMoveHook;
	public float SpeedRotHook;
	//пределы длины каната
	public float minRopeScale;
	public float maxRopeScale;

    public float moveh;
	public float rotateb;
	public float rotateh;

	/// <summary>
	/// Index into baseMoves for the tower to travel to; -1 means no travel. It stays set after
	/// arrival, and MoveTowards then simply holds the base at the marker.
	/// </summary>
	public int moveb = -1;
	public float movehfb = -1;

    void Start () {
        
    }

    void Update () {
		// Axis reads overwrite the setter values only while isTruck is false; otherwise the last
		// set or read values keep applying every frame.
		if (GameManager.Instance.isTruck == false) {
			rotateb = CrossPlatformInputManager.GetAxis ("HorizontalTT");
			movehfb = CrossPlatformInputManager.GetAxis ("HorizontalTAA");
			moveh = -CrossPlatformInputManager.GetAxis ("VerticalTAA");
			rotateh = CrossPlatformInputManager.GetAxis ("VerticalTT");
		}
		//вращение платформы
		platformCrane.transform.localEulerAngles += new Vector3 (0, speedRotBase * Time.deltaTime * rotateb, 0);
		//вращение крюка и веса
		hook.transform.localEulerAngles += new Vector3 (0, 0, SpeedRotHook * Time.deltaTime * rotateh);
		if (moveh > 0) {
			if (hookRope.transform.localScale.z < maxRopeScale) {
				//веревка длинее относительно угла входа по вертикали
				hookRope.transform.localScale = new Vector3 (1, 1, hookRope.transform.localScale.z + (Time.deltaTime * speedMoveHook * moveh));
			}
		} else if (moveh < 0) {
			if (hookRope.transform.localScale.z >= minRopeScale) {
                //веревка короче относительно угла входа по вертикали
                hookRope.transform.localScale = new Vector3 (1, 1, hookRope.transform.localScale.z + (Time.deltaTime * speedMoveHook * moveh));
			}
		}

		if (movehfb < -0.3 || movehfb > 0.3) {
            //движение по рельсе относительно угла входа по горизонтали
			if (movehfb < 0) {
				// Inputs within ±0.3 are ignored. A value outside that range is snapped so the int
				// cast selects a marker: -0.5 becomes -0.99, which truncates to index 0, and 0.7
				// becomes 1, which is index 1. The snapped value is stored back in movehfb.
				movehfb = -0.99f;
			}
			if (movehfb > 0) {
				movehfb = 1;
			}
			hookBase.transform.position = Vector3.MoveTowards (hookBase.transform.position, hookMoves[(int)movehfb].transform.position, Time.deltaTime * speedMoveBase);
		}


		//движение башни крана к выбранной позиции
		if (moveb != -1) {
			// Called every frame while a target is set, so the base keeps stepping toward it.
			MoveBase (moveb);
		} 
    }

	public void SetMoveB (int on){
		moveb = on;
	}
	public void SetMoveH (int on){
		moveh = on;
	}
	public void SetMoveHFB (int on){
		movehfb = on;
	}
	public void SetRotateB (int on){
		rotateb = on;
	}
	public void SetRotateH (int on){
		rotateh = on;
	}

    //движение крана по горизонтали
	public void MoveBase (int i)
	{
		baseCrane.transform.position = Vector3.MoveTowards (baseCrane.transform.position, baseMoves [i].transform.position, Time.deltaTime * speedMoveBase);
	}
}
