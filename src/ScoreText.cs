/*
 * Each physics step copies the player's score into a UI text; the first negative score freezes
 * time and activates the screenAds object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreText : MonoBehaviour {
	private static ScoreText _instance;
	public Text score;
	public bool los;
	
	void Start()
	{
    }

	public static ScoreText Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<ScoreText>();
			}
			return _instance;
		}
	}
	
	void FixedUpdate()
	{
        score.text = GameManager.Instance.playerInfo.Score.ToString ();
		if (GameManager.Instance.playerInfo.Score < 0 && !los)
		{
            Time.timeScale = 0.0f;
            GameManager.Instance.screenAds.SetActive (true);
			// Latch so later steps skip the freeze.
			los = true;
		}
	}
}
