/*
 * GameManager is a scene singleton that sets up one stage of a construction mission from saved
 * PlayerPrefs, runs it, and records the result. Awake loads saved ids and progress, then branches
 * on CurrentBridge (0–9; larger values fall back to 0) to show or hide vehicles, props and
 * padlocks and to set the mission text. Update drives a two-second delayed restart, a ten-second
 * camera fly-over that ends in Win, and the mission countdown that ends in Lose. Win adds a
 * per-stage score and writes stars and progress, and ButtonWinNext stores the next level before
 * reloading scene 1.
 */
using UnityEngine;
using System;

using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	static GameManager _instance;
	
	/// <summary>
	/// Lazily finds the first GameManager in the scene and caches it. It returns null while no
	/// instance exists.
	/// </summary>
	public static GameManager Instance {

		get {
			if (_instance == null) {
				_instance = FindObjectOfType<GameManager>();
			}
			return _instance;
		}
	}

	
	/// <summary>
	/// Remaining mission time, converted in Update so it can be shown as mm:ss.
	/// </summary>
	private TimeSpan timeSpan;

	//TRUCK
	public GameObject TruckCanvas;
	public GameObject screenTruck;
	public GameObject Trucks;
	public GameObject[] Crane;
	public Material[] CraneMaterial;
	
	public Material[] trucsMaterials;
	
	
	 public GameObject currentTruck;
	
	public GameObject truckStartPosition;

	//SCREENS
	public GameObject screenGame;
	public GameObject screenPause;
	public GameObject screenWin;
	public GameObject screenLose;
	public GameObject screenAds;

	public GameObject Tutor1;
	public GameObject Tutor2;

	public GameObject btnCrane;
	public GameObject fullBridge;

	public GameObject[] Traktor;
	public GameObject traktorCanvas;
	public GameObject Rocs;
	public GameObject borders;
	public GameObject[] polosa;
	public GameObject[] beton;


	public GameObject cube;
	public GameObject btnCamera;
	
	public GameObject timerPadloc;
	public GameObject stonePadlock;
	public GameObject creator1;
	public GameObject creator2;
	
	public GameObject parking;
	

	
	
	
	//STATS
	public Text missText;
	public Text missionTimerText;
	public Text missionTextTime;
	public Text RewardText;
	
	public Text rockCount;

	

	
	

	/// <summary>
	/// Read from "ChosenLevel" in LoadPlayerData. It selects the stage branch in Awake and the
	/// score row in Win.
	/// </summary>
	public int CurrentBridge;
	public int CurrentLevel;

	/// <summary>
	/// These four ids come from PlayerPrefs and index trucsMaterials, Crane, Traktor and beton
	/// directly, so a saved id past an array's length throws when used.
	/// </summary>
	public int numTruck;
	public int numCrane;
	public int numTractor;
	public int numBeton;

	public bool isTruck;

	public bool isNextMissions;

	
	public bool isRestart;
	
	/// <summary>
	/// Counts seconds after RestartLevel sets isRestart; scene 1 reloads once it reaches 2.
	/// </summary>
	private float timerRestart;
	
    public  bool isTimer;

	public int currentScore;
	
	
	 public int booster1;
	
	public int booster2;
	
	
	/// <summary>
	/// When set, Update holds TimeMission at 420 instead of counting it down, so the timer never
	/// reaches Lose.
	/// </summary>
	public bool  isBooster;
	

	public float TimeMission;

	public GameState gameState;
	public enum GameState
	{
		Play,
		Pause,
		Win,
		Lose
	}
	
	
	public GameObject Richag;

	
	

	public GameObject scladPoint;
	public GameObject buildPosition;
	public GameObject[] cargo;
	
	
	public GameObject cellsGroup;
	
	public GameObject firstPol;
	
	
	

	public GameObject mainCamera;
	
	public bool isMoveCamera;
	
	
	
	public GameObject startPositionCamera;
	public GameObject endPositionCamera;

	public int firstStart;
	
	

	/// <summary>
	/// Seconds elapsed in the fly-over; dividing by 10 gives the Lerp fraction.
	/// </summary>
	float timerCamera;
	
	
	public PlayerData playerInfo;
	
	public Sprite[] star;

	public int constructionLevel;
	
	
	public GameObject nextStageWindow;

	


	

	public GameObject finishPol;

	

	public GameObject parkingLot;
	
	public GameObject fullBuilding1;
	
	public GameObject fullBuilding2;

	public GameObject heliStation;
	
	public GameObject floor9;
	
	

	/// <summary>
	/// LoadPlayerData must run first, because every stage branch indexes arrays with the ids it
	/// reads.
	/// </summary>
	void Awake() {

		LoadPlayerData();
		
		Debug.Log("CurrentBRIDGE "+CurrentBridge);

		if (CurrentBridge > 9) {
			CurrentBridge = 0;
		}

		// Stage 0 uses the tractor and the rock field; the truck group is hidden and
		// LevelGenerator is disabled.
		if (CurrentBridge == 0) {
			creator1.SetActive(false);
			creator2.SetActive(false);
			GetComponent<LevelGenerator>().enabled = false;
			isTruck = true;
			isTimer = false;









			cube.SetActive(false);



			
			
			
			missText.text = "CLEAR THE TERRAIN";
			
			Traktor[numTractor].SetActive(true);
			Trucks.SetActive(false);
			
			
			
			
			
			
			
			
			
			
			Rocs.SetActive(true);
			
			
			Richag.SetActive(true);

			timerPadloc.SetActive(false);
			
			stonePadlock.SetActive(true);
			
			// Base limit of 90 s. booster1 raises it to 100 s, while booster2 keeps 90 s but sets
			// isBooster, which freezes the countdown once isTimer is on.
			TimeMission = 90f;

			if (booster1 == 1) {
				
				TimeMission = 100f;
				
			}

			if (booster2 == 1) {
				
				

				TimeMission = 90f;
				isBooster = true;
				
				
			}
			
		}
		else if (CurrentBridge == 1) {
			creator1.SetActive(false);
			creator2.SetActive(false);
			GetComponent<LevelGenerator>().enabled = false;
			
			
			
			
			isTruck = true;
			isTimer = false;
			
			
			
			Trucks.SetActive(false);
			
			
			Traktor[numTractor].SetActive(false);
			Crane[numCrane].SetActive(false);
			
			
			Rocs.SetActive(false);
			
			
			beton[numBeton].SetActive(true);
			
			
			
			
			// The selected concrete object starts at the storage point.
			beton[numBeton].transform.position = scladPoint.transform.position;
			
			
			
			
			
			
			
			
			
			
			
			
			
			missText.text = "GO TO THE POINT";

			
			
			stonePadlock.SetActive(false);
			
			
			timerPadloc.SetActive(false);
			
			
			
		}
		
		
		else if (CurrentBridge == 2) {
			creator1.SetActive(false);
			creator2.SetActive(false);
			GetComponent<LevelGenerator>().enabled = false;
			
			
			
			
			
			
			
			isTruck = true;
			isTimer = false;
			
			Trucks.SetActive(false);

			
			Traktor[numTractor].SetActive(false);
			Crane[numCrane].SetActive(false);
			
			
			Rocs.SetActive(false);
			
			
			beton[numBeton].SetActive(true);
			
			
			
			
			// The concrete object copies the cube's pose before the cube is hidden further down,
			// so it takes the cube's place.
			beton[numBeton].transform.position = cube.transform.position;
			beton[numBeton].transform.rotation = cube.transform.rotation;
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			missText.text = "TAKE THE TERRAIN";
			
			
			firstPol.SetActive(true);

			cube.SetActive(false);
			
			
			stonePadlock.SetActive(false);
			
			
			timerPadloc.SetActive(false);
			
			
		}
		
		
		else if (CurrentBridge == 3) {
			
			// Stage 3 shows the first cargo item and moves the truck group to the storage point.
			cargo[0].SetActive(true);
			
			creator1.SetActive(false);
			creator2.SetActive(false);
			GetComponent<LevelGenerator>().enabled = false;





			isTruck = true;
			isTimer = false;




			Trucks.SetActive(true);

			
			Traktor[numTractor].SetActive(false);
			Crane[numCrane].SetActive(false);
			
			
			Rocs.SetActive(false);
			
			
			beton[numBeton].SetActive(false);




			Trucks.transform.position = scladPoint.transform.position;





			missText.text = "GO TO THE POINT";
			
			
			parking.SetActive(true);




			firstPol.SetActive(false);







			finishPol.SetActive(false);

			cube.SetActive(true);

			
			stonePadlock.SetActive(false);
			
			
			timerPadloc.SetActive(false);
			
			
		}
		
		else if (CurrentBridge == 4) {
			
			
			creator1.SetActive(false);
			creator2.SetActive(false);
			GetComponent<LevelGenerator>().enabled = false;
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			
			// YouTruck switches the HUD to truck controls. The cube then goes to the storage point
			// and the truck to the build position, tagged "Load".
			YouTruck();
			
			
			
			

			
			cube.transform.position = scladPoint.transform.position;
			
			
			Trucks.transform.position = buildPosition.transform.position;
			
			
			
			missText.text = "GO TO THE POINT";


			Trucks.tag = "Load";
			
			
			
			
			stonePadlock.SetActive(false);
			
			
			timerPadloc.SetActive(false);
			
			
			
			parking.SetActive(true);
		}
		
		else if (CurrentBridge == 5) {
			
			// GetInt returns 0 for a missing key, so a first run and a stage reached through Win
			// (which writes 0) both set constructionLevel to 1.
			if (PlayerPrefs.GetInt("first") == 0) {
				
				
				constructionLevel = 1;
				
				
				
				
				
			}
			
			
			
			// YouCrane hides the truck and cube and moves the truck back to its start; the crane
			// is then enabled explicitly.
			YouCrane();
			
			Crane[numCrane].SetActive(true);
			
			
			
			
			Trucks.SetActive(false);
			
			
			Traktor[numTractor].SetActive(false);
			
			
			beton[numBeton].SetActive(false);
			
			
			
			Rocs.SetActive(false);
			
			
			
			cube.SetActive(false);


			parking.SetActive(true);

			
			
			
			stonePadlock.SetActive(false);
			
			
			timerPadloc.SetActive(false);
			
			
			
			
			
			
			
		}

		else if (CurrentBridge == 6) {
			
			
			
			
			YouTruck();
			
			
			
			

			
			cube.transform.position = scladPoint.transform.position;
			
			
			Trucks.transform.position = buildPosition.transform.position;
			
			
			
			missText.text = "GO TO THE POINT";


			Trucks.tag = "Load";
			
			
			
			
			stonePadlock.SetActive(false);
			
			
			timerPadloc.SetActive(false);
			
			
			
			parking.SetActive(true);
			
			
			
		}
		
		else if (CurrentBridge == 7) {

			// Stage 7 saves constructionLevel immediately rather than waiting for Win.
			constructionLevel = 7;
			PlayerPrefs.SetInt("constructionLevel", constructionLevel);
		
			
			
			YouCrane();
			
			Crane[numCrane].SetActive(true);
			
			
			
			
			Trucks.SetActive(false);
			
			
			Traktor[numTractor].SetActive(false);
			
			
			beton[numBeton].SetActive(false);
			
			
			
			Rocs.SetActive(false);
			
			
			
			cube.SetActive(false);
			
			
			
			stonePadlock.SetActive(false);
			
			
			timerPadloc.SetActive(false);
			
			
			
			
			
			
			parking.SetActive(true);

			parkingLot.SetActive(true);

		}
		
		else if (CurrentBridge == 8) {
			
			
			
			
			YouTruck();
			
			
			
			

			
			cube.transform.position = scladPoint.transform.position;
			
			
			Trucks.transform.position = buildPosition.transform.position;
			
			
			
			missText.text = "GO TO THE POINT";


			// Same setup as stages 4 and 6, except the truck is tagged "Cell" instead of "Load".
			Trucks.tag = "Cell";
			
			
			
			
			stonePadlock.SetActive(false);
			
			
			timerPadloc.SetActive(false);
			
			
			
			parking.SetActive(true);
			
			
			
			
			
		}
		
		else if (CurrentBridge == 9) {


			constructionLevel = 8;
			PlayerPrefs.SetInt("constructionLevel", constructionLevel);
			
			
			
			YouCrane();
			
			Crane[numCrane].SetActive(true);
			
			
			
			
			Trucks.SetActive(false);
			
			
			Traktor[numTractor].SetActive(false);
			
			
			beton[numBeton].SetActive(false);
			
			
			
			Rocs.SetActive(false);
			
			
			
			cube.SetActive(false);


			stonePadlock.SetActive(false);
			
			
			timerPadloc.SetActive(false);
			
			
			
			
			
			
			parking.SetActive(true);
			
			
			
			fullBuilding1.SetActive(true);
			
			heliStation.SetActive(true);
			
			
			
			
			
			
			
			
			
		}
		

		
		
		
		// Runs after whichever branch was taken, so the timer padlock ends up hidden for every
		// stage.
		timerPadloc.SetActive(false);
	}
	
	
	void Start () {

		playerInfo.Star = 0;
		
		
		ChangeState("Play");
		



	}

	/// <summary>
	/// Moves the cube to the build position and reveals cargo[i]; i must be a valid cargo index.
	/// The truck's tag changes to "Truck".
	/// </summary>
	public void LoadGruz(int i) {
			
			
			cube.transform.position = buildPosition.transform.position;
			cargo[i].SetActive(true);


			missText.text = "DELIVER MATERIALS";

			Trucks.tag = "Truck";
	}
	
	void Update () {


		if (isRestart) {
			timerRestart += Time.deltaTime;
			
			// Once two seconds have accumulated, scene 1 reloads. RestartLevel restores timeScale,
			// which keeps deltaTime from staying at zero.
			if (timerRestart >= 2.0f) {
				
				Application.LoadLevel(1);
				timerRestart = 0;
				isRestart    = false;
				
				
			}
		}
		
		
		
		
		
		
		
		
		// Traced: at timerCamera 5 the camera sits halfway between the start and end points. At 10
		// s the stage and constructionLevel are incremented and Win runs again; coming from stage
		// 9, CurrentBridge is 10, so Win takes its scoring branch.
		if (isMoveCamera) {
			
			
			timerCamera += Time.deltaTime;

			if (timerCamera >= 10f) {

				timerCamera = 0;
				
				
				isMoveCamera = false;
				
				CurrentBridge++;


				constructionLevel++;
				PlayerPrefs.SetInt("constructionLevel", constructionLevel);
				
				
				Win();
				
				
			}
			else {
				
				
				mainCamera.transform.position = Vector3.Lerp(startPositionCamera.transform.position,
					                                endPositionCamera.transform.position,
					                                timerCamera / 10f);
				
				
			}
			
			
			
		}
		
		
		
		
		
		// While playing, the score is clamped so it never drops below -1.
		if (gameState == GameState.Play && playerInfo.Score <= -1) {
			
			
			
			playerInfo.Score = -1;

		}
		
		
		
		
		
		
		
		
		// Example: TimeMission 75.4 gives a TimeSpan of 1 min 15 s, shown as "01:15" on both
		// labels.
		if (!isBooster) {
			if (isTimer) {
				
				
				TimeMission -= Time.deltaTime;

				timeSpan = TimeSpan.FromSeconds(TimeMission);
				
				
				
				missionTimerText.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
				
				missionTextTime.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);

				
				if (TimeMission <= 0) {
					
					
					// Resetting to 420 before Lose keeps the check from firing again on later
					// frames, since TimeMission would otherwise stay at or below zero.
					TimeMission = 420;
					
					Lose();
					
				}
				
				
			}

			
		} else if (isBooster) {
			

			if (isTimer) {

		
				// With a booster the labels show a constant "07:00" (420 s).
				TimeMission = 420;

				timeSpan = TimeSpan.FromSeconds(TimeMission);
				
				
				
				missionTimerText.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
				
				missionTextTime.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);

				

			}
			
			
		}
		
		
		

	}
	/// <summary>
	/// Only Play and Pause change Time.timeScale. Win and Lose set just the enum, and an unknown
	/// string only logs a warning.
	/// </summary>
	public void ChangeState(string state){
		
		
		
		Debug.Log("Switch game state to "+state);
		
		switch (state) {
			
		case "Play":
			gameState = GameState.Play;
			Time.timeScale = 1;
			break;
		case "Pause":
			gameState = GameState.Pause;
			Time.timeScale = 0;
			break;
		case "Win":
			gameState = GameState.Win;
			break;
		case "Lose":
			gameState = GameState.Lose;
			break;
		default:
			Debug.LogWarning("STATE NOT FOUND!");
			break;
		}
	}

	public void LevelRestart() {
		Application.LoadLevel(1);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Switches to crane mode: shows the main HUD, hides the truck HUD, truck and cube, and returns
	/// the truck to its start position.
	/// </summary>
	public void YouCrane() {
		
		
		screenGame.SetActive(true);
		screenTruck.SetActive(false);
		Trucks.SetActive(false);
		cube.SetActive(false);
		
		TruckCanvas.SetActive(false);
		
		
		Trucks.transform.position = truckStartPosition.transform.position;
		
		isTruck = false;


		Tutor1.SetActive(true);



	}
	
	/// <summary>
	/// Unlike YouCrane, this leaves the cube and the truck position unchanged.
	/// </summary>
	public void YouTruck() {
		
		
		screenGame.SetActive(false);
		screenTruck.SetActive(true);
		Trucks.SetActive(true);
		TruckCanvas.SetActive(true);
		isTruck = true;
	}

	/// <summary>
	/// Restores timeScale before loading scene 0, because pause and result screens leave it at 0;
	/// "param_level" is set to 0 here and to 1 in LoadMenulLevel.
	/// </summary>
	public void LoadMenu() {
		
		PlayerPrefs.SetInt("param_level", 0);
		
		Time.timeScale = 1;
		Application.LoadLevel(0);
		
		
	}

	public void LoadMenulLevel() {
		
		PlayerPrefs.SetInt("param_level",1);
		
		Time.timeScale = 1;
		
		Application.LoadLevel(0);
		
		
		
		
	}

	/// <summary>
	/// Deleting the booster keys makes LoadPlayerData read 0 next time, so a booster lasts one
	/// attempt. The game is frozen and the lose screen is shown.
	/// </summary>
	public void Lose() {
		GBNHZshow.Instance.Show("win");
		
		PlayerPrefs.DeleteKey("booster1");
		PlayerPrefs.DeleteKey("booster2");

		Time.timeScale = 0;
        Debug.Log("Lose");
		
		LANRIDORFlurry.Instance.pSetEventStr("Lose");




		screenGame.SetActive(false);
		screenLose.SetActive(true);
		
		TruckCanvas.SetActive(false);
		
	}


	/// <summary>
	/// Ends the last stage: generation stops, the finished building appears, builders, crane, truck
	/// and HUD are hidden, and Update starts the camera fly-over.
	/// </summary>
	public void CameraMover() {
		
		
		
		
		
		FindObjectOfType<LevelGenerator>().enabled = false;
		
		
		fullBuilding2.SetActive(true);
		
		
		
		
		
		
		
		
		
		
		
		creator1.SetActive(false);
		
		creator2.SetActive(false);
		floor9.SetActive(false);
		
		Crane[numCrane].SetActive(false);
		
		
		
		screenGame.SetActive(false);
		
		Trucks.SetActive(false);
		
		
		mainCamera.SetActive(true);
		
		
		isMoveCamera = true;
		
		
	}

	public void Win() {

		// Stage 9 does not score here; it starts the fly-over, and Update calls Win again with
		// CurrentBridge 10.
		if (CurrentBridge == 9) {
			
			CameraMover();
			
			
			
			
			
		}
		else {
			
			PlayerPrefs.SetInt("first",0);
			PlayerPrefs.DeleteKey("booster1");
			PlayerPrefs.DeleteKey("booster2");
			
			gameState = GameState.Win;
			
			
			
			screenGame.SetActive(false);
			
			
			Time.timeScale = 1;
			
			// Points per stage: 0–1 and 3 give 100, 2 gives 200, 4, 6 and 8 give 300, 5 gives 500,
			// and 7, 9 and 10 give 400. For example, stage 4 adds 300 to the running total.
			if (CurrentBridge <= 1) {


				
				playerInfo.Score += 100;
				
				currentScore = 100;
				
				
			}
			
			else if(CurrentBridge==2) {

				playerInfo.Score += 200;
				currentScore = 200;
				
				
				
			}
			
			else if(CurrentBridge==3) {

				playerInfo.Score += 100;
				currentScore = 100;
				
				
				
			}
			
			else if(CurrentBridge==4) {

				playerInfo.Score += 300;
				currentScore = 300;
				
				
				
			}
			
			else if(CurrentBridge==5) {

				playerInfo.Score += 500;
				currentScore = 500;
				
				
				
			}
			
			else if(CurrentBridge==6) {

				playerInfo.Score += 300;
				currentScore = 300;
				
				
			}
			
			else if(CurrentBridge==7) {

				playerInfo.Score += 400;
				
				currentScore = 400;
				
				
			}
			else if(CurrentBridge==8) {
				playerInfo.Score += 300;
				
				
				currentScore = 300;
				
				
			}
			
			else if(CurrentBridge==9) {


				playerInfo.Score += 400;




				currentScore = 400;
				
				
				
			}
			
			else if(CurrentBridge==10) {
				

				playerInfo.Score += 400;
				
				
				currentScore = 400;
				
				
				
			}

			GBNHZshow.Instance.Show("win");
			
			
			RewardText.text = "LEVEL SCORE:         "+currentScore;
			
			// The stored "best" value is the cumulative total, not just this stage's points.
			PlayerPrefs.SetInt("BestScore"+Instance.CurrentBridge,playerInfo.Score);
			
			
			PlayerPrefs.SetInt("LevelEnded" + playerInfo.diff, CurrentBridge);

			// Stars depend on the cumulative score. Above 5000 gives 3, always overwritten;
			// 3001–5000 gives 2 only if fewer are stored; otherwise 1 only if none is stored. The
			// key joins stage and difficulty, e.g. stage 3 at diff 1 gives "lvl31".
			if (playerInfo.Score>5000) {
				
				
				PlayerPrefs.SetInt("lvl"+CurrentBridge+playerInfo.diff,3);
				
				
				
			}
			else if (playerInfo.Score<=5000 && playerInfo.Score>3000) {


				if (PlayerPrefs.GetInt("lvl"+CurrentBridge+playerInfo.diff)<2) {
					
					
					
					PlayerPrefs.SetInt("lvl"+CurrentBridge+playerInfo.diff,2);
					
					
					
				}

				
			}
			else if (PlayerPrefs.GetInt("lvl"+CurrentBridge+playerInfo.diff)<1) {
				
				PlayerPrefs.SetInt("lvl"+CurrentBridge+playerInfo.diff,1);
				
				
				
				
			}
			
			
			
			
			
			PlayerPrefs.SetInt("Score",playerInfo.Score);
			
			
			
			
			
			
			
			
			
			
			
			
			
			screenWin.SetActive(true);
			
			
			
			
			// Time is unfrozen above while the screens are set up, then frozen once the win screen
			// is showing.
			Time.timeScale = 0;
			
			
		}
		
		
		
		
		
		
		
		
		
		
		
		
	}

	public void ButtonWinNext() {
		
		
		Time.timeScale = 1f;
		
		
		// Both branches store CurrentBridge + 1. They differ only in isNextMissions, which is 0
		// below stage 4 and 1 from stage 4 on.
		if (CurrentBridge < 4) {
			
			
			
			
			
			PlayerPrefs.SetInt("ChosenLevel",CurrentBridge+1);
			PlayerPrefs.SetInt("isNextMissions",0);
			
			
		}
		else {
			
			
			PlayerPrefs.SetInt("isNextMissions",1);
			
			PlayerPrefs.SetInt("ChosenLevel", CurrentBridge+1);
			
			
			
		}
		
		
		// After the final fly-over CurrentBridge is 10, so the progression wraps back to level 0.
		if (CurrentBridge>9) {
			
			PlayerPrefs.SetInt("ChosenLevel",0);
			PlayerPrefs.SetInt("isNextMissions",0);
			
		}
		
		
		
		
		
		PlayerPrefs.Save();
		
		Application.LoadLevel(1);
		
		
		
		
		
		
		
	}
	
	/// <summary>
	/// Resumes play; the truck HUD returns only in truck mode.
	/// </summary>
	public void ButtonStartPressed() {
		
		
		
		gameState = GameState.Play;
		
		
		Time.timeScale = 1;
		
		
		if (isTruck) {
			
			screenTruck.SetActive(true);
			TruckCanvas.SetActive(true);
			
		}
		
		
		screenPause.SetActive(false);
		
		
		
		
	}
	
	/// <summary>
	/// Hides the truck HUD and freezes time until ButtonStartPressed resumes.
	/// </summary>
	public void PausePressed() {
		
		
		
		GBNHZshow.Instance.Show("pause");
		
		if (isTruck) {
			
			
			TruckCanvas.SetActive(false);
			
			
			
		}
		gameState = GameState.Pause;
		
		
		
		
		Time.timeScale = 0;
		
		
		
		
	}



	/// <summary>
	/// timeScale must be 1 here, otherwise Time.deltaTime stays 0 and Update's restart timer never
	/// reaches 2 s.
	/// </summary>
	public void RestartLevel() {

		
		
		
		Time.timeScale = 1;
		isRestart = true;
		
		
		GBNHZshow.Instance.Show("missiontrigger2");

	}

	public void ButtonBackToMenu() {
		
	
		
		Time.timeScale = 1f;
		
		
		Application.LoadLevel(0);
	}



	/// <summary>
	/// Shows Tutor2 for stages above 15 and Tutor1 for all others.
	/// </summary>
	public void Tutor() {
		
		
		
		if (CurrentBridge>15) {
			
			
			Tutor2.SetActive(true);
			
			
			
		}
		else {
			
			
			
			Tutor1.SetActive(true);
		}
		
		
	}
	
	
	
	/// <summary>
	/// Values above 9 are reset to 0 and saved back before use.
	/// </summary>
	private void LoadPlayerData() {
		
		
		constructionLevel = PlayerPrefs.GetInt("constructionLevel", 0);
		
		
		if (constructionLevel>9) {
			
			PlayerPrefs.SetInt("constructionLevel",0);
			
			constructionLevel = PlayerPrefs.GetInt("constructionLevel", 0);
		}
		
		booster1 = PlayerPrefs.GetInt("booster1", 0);
		booster2 = PlayerPrefs.GetInt("booster2", 0);



		
		
		
		

		numTruck = PlayerPrefs.GetInt ("carId", 0);
		numCrane = PlayerPrefs.GetInt ("craneId", 0);
		numTractor = PlayerPrefs.GetInt ("tractorId", 0);
		numBeton = PlayerPrefs.GetInt ("betonId", 0);
		CurrentBridge = PlayerPrefs.GetInt ("ChosenLevel", 0);

		// Trucks must carry a MeshRenderer, and numTruck must be within trucsMaterials.
		Trucks.GetComponent<MeshRenderer>().material = trucsMaterials[numTruck];
		
		if(PlayerPrefs.HasKey("LevelCurrent")) {
			
			
			playerInfo.LevelCurrent =  PlayerPrefs.GetInt("LevelCurrent");
			
			
		}
		
		playerInfo.diff =  PlayerPrefs.GetInt("Diff",0);

		// Progress is stored per difficulty, so the key is "LevelEnded" followed by diff.
		if(PlayerPrefs.HasKey("LevelEnded" + playerInfo.diff)) {
			
			
			playerInfo.LevelEnded =  PlayerPrefs.GetInt("LevelEnded" + playerInfo.diff);
			
			
		}	
		
		
		if(PlayerPrefs.HasKey("Score")) {
			
			
			playerInfo.Score = PlayerPrefs.GetInt("Score");
			
			
		}

	}
	
	
	
	/// <summary>
	/// Writes the same keys LoadPlayerData reads, then flushes them to storage.
	/// </summary>
	private void SavePlayerData() {
		
		PlayerPrefs.SetInt("constructionLevel",constructionLevel);
		
		
		PlayerPrefs.SetInt("LevelCurrent",playerInfo.LevelCurrent);
		// This key carries the difficulty suffix, as LoadPlayerData reads it.
		PlayerPrefs.SetInt("LevelEnded"+playerInfo.diff,playerInfo.LevelEnded);
		PlayerPrefs.SetInt("Score",playerInfo.Score);
		
		
		
		
		
		
		
		PlayerPrefs.Save();
		
	}
	
	
	
	/// <summary>
	/// Returns the stored stars for "lvl" + CurrentBridge, a key without the difficulty suffix, or
	/// 0 when the key is absent.
	/// </summary>
	int GetLevelStar() {
		
		int starsFromLevel   = 0;
		string savedStarName = "lvl"+CurrentBridge;
		
		if(PlayerPrefs.HasKey(savedStarName)){
			
			starsFromLevel =  PlayerPrefs.GetInt(savedStarName);
			
		}
		return starsFromLevel ;
	}
	
	
	
	/// <summary>
	/// Only raises the stored star count; a lower value never replaces a higher one.
	/// </summary>
	void SetLevelStar(int stars) {
		
		int starsFromLevel   = 0;
		string savedStarName = "lvl"+CurrentBridge ;
		
		if(PlayerPrefs.HasKey(savedStarName)){
			
			starsFromLevel =  PlayerPrefs.GetInt(savedStarName);
			
			if(starsFromLevel < stars){
				
				PlayerPrefs.SetInt(savedStarName , stars );
				Debug.Log("saved stars: ");
				Debug.Log(stars);
				
			}
			
		}else{
			
			PlayerPrefs.SetInt(savedStarName , stars );
			Debug.Log("saved stars: " );
			Debug.Log(stars);
			
		}
		
	}

	/// <summary>
	/// Serializable, so Unity can show and store it as a field; Start clears Star each time the
	/// scene runs.
	/// </summary>
	[Serializable]
	public struct PlayerData
	{
		public int LevelCurrent;
		public int LevelEnded;
		public int LevelMax;
		public int Score;
		public int diff ;
		public int Star;
	}
   
}
