using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransportObj : MonoBehaviour {
	//статическая перменная класса трансопрта
	private static TransportObj _instance;
	
	public MeshFilter mesh;
	
	public MeshRenderer meshrend;
	
	public Rigidbody rigid;
	
	public float force;

    //принимает значение true, если с каким-то препятсвием произошло столкновение
	public bool Crush;

    public float breackforce = 20f;

	public static TransportObj Instance{
		get { 
			// The scene is searched on first use. If none exists, null is returned and the search
			// repeats on the next call.
			if (_instance == null) {
				//поиск класса, если переменная _instance == null
				_instance = FindObjectOfType<TransportObj> ();
			}
			return _instance;
		}
	}

	//повторное примененеи колайдера
	public void ResetCollider()
	{
		gameObject.AddComponent<BoxCollider> ();
		gameObject.GetComponents<BoxCollider> () [0].isTrigger = true;
	}

	//отключение столкновения на 2 секунды
	IEnumerator Lose()
	{
		yield return new WaitForSeconds (2);
		Crush = false;
	}

    //отключение столкновений с объектом на 10 секунд
	IEnumerator LoseRewars()
	{
		Crush = true;
		yield return new WaitForSeconds (10);
		Crush = false;
	}

	public void Rew()
	{
		StopAllCoroutines ();
		StartCoroutine (LoseRewars ());
	}

	//проверка триггера
	public void OnTriggerEnter(Collider other)
	{
		// Crush blocks further wall hits until Lose clears it 2 seconds later, so only one impact
		// counts per window.
		if (other.tag == "Wall" && !Crush) 
		{
            //скорость транспорта в момент столкновения
            force = rigid.velocity.magnitude;
			Debug.Log (force + " forse");
			Crush = true;
			StartCoroutine (Lose ());
			Debug.Log ("CRUSHHH");
		}
	}
}
