/*
 * Returns its Slider to zero every frame unless SetPressedState(true) marks it held, so the value
 * springs back on release.
 */
using UnityEngine;
using UnityEngine.UI;

public class TractorSlider : MonoBehaviour {
	private Slider slider;
	//проверка нажатия на слидер
	private bool isPressed;

	void Start () {
		slider = gameObject.GetComponent<Slider> ();	
	}

	public void SetPressedState (bool on){
		isPressed = on;
	}

	void Update () {
		if (!isPressed) {
			slider.value = 0;
		} 
	}
}
