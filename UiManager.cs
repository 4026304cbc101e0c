/*
 * Runs the in-level UI for a game where the player switches between a land car and a flying car.
 * Start reads the "freemode" PlayerPrefs key; outside free mode it shows the level object, sets
 * the countdown and leaves time frozen until the alert dialog's "ok" button resumes play. Update
 * then counts the timer down and drains fuel while flying. ToggleFlyover and OnFuelEnded swap the
 * two car objects and retarget the camera. Game over and level complete both show an ad and freeze
 * time. The "Level", "UnlockLevel" and "isfly" PlayerPrefs keys carry state between scenes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;



public class UiManager : MonoBehaviour {

	public GameObject Loading;
	public string rateUrl;
	
	public GameObject PauseDialogue;
	public GameObject GameOver;
	public GameObject LevelComplete;
	public GameObject[] Levels;
	public GameObject LandCar;
	public GameObject FlyingCar;
	public GameObject uiSlider;
	public GameObject Hud;
	public GameObject Explosion;
	public GameObject AlertDialog;
	public GameObject WingsOn;
	public GameObject WingsOff;
	public GameObject Flywarning;
	public GameObject HeliBusted;
	public GameObject TopBar;
	public GameObject Arrow;
	public GameObject FlyingArrow;
	public CamFollow Camera;
	public Slider TimeSlider;
	public Button FlyToggle;
	public Sprite Fly_on;
	public Sprite Fly_of;
	public Slider FuelBar;
	public GameObject FuelWarning;
	/// <summary>
	/// True only while the flying car is active; Update drains fuel each frame while it is set.
	/// </summary>
	private bool isFlyFuel;
	private bool isFuelEndedShown;
	private bool ispopUpShow;
	private bool isIncremented;
	public Text TimerLabel;
	public float Timer;
	/// <summary>
	/// A value of 1 skips level setup, the timer and fuel handling.
	/// </summary>
	private int freemode;
	private bool isDriving=true;

	void Start () {
		#region AdMob
		if (GameObject.Find("Admob"))
		{
			GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
		}
		#endregion
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
		isIncremented= false;
		freemode = PlayerPrefs.GetInt("freemode",0);
		// In level mode time stays frozen until the "ok" case of OnGamePlayButtons sets it back to
		// 1.
		Time.timeScale = 0;
		// Overrides any inspector value with the object tagged "Player".
		LandCar = GameObject.FindGameObjectWithTag ("Player");
		if (freemode != 1) {
			setLevels ();
			SetLevelTimer ();
		}
		if (freemode == 1) {
			Time.timeScale = 1;
			Hud.SetActive(true);
			AlertDialog.SetActive(false);
			TopBar.SetActive(false);
			Arrow.SetActive(false);
			FlyingArrow.SetActive(false);
		}

	}


	void Update () {
		if (freemode != 1) {
			UpdateStats ();
			if (isFlyFuel) {
					// Fuel drops 0.1 per frame, so a full tank of 100 lasts 1000 frames of flight.
					FuelBar.value -= 0.1f;
			} 
			// The isFuelEndedShown flag makes OnFuelEnded run once per empty tank until RefillFuel
			// clears it.
			if (FuelBar.value == 0 && !isFuelEndedShown) {
					OnFuelEnded ();
					isFuelEndedShown=true;
			}
		}
	}

	// show mission fail ui
	public void HelicopterBusted () {
		HeliBusted.SetActive (true);
		// Invoke uses scaled time, so the 4-second delay only elapses while the game is not
		// frozen.
		Invoke("ShowGameOver",4f);
	}

	public void FlyAlert()
	{
		StartCoroutine(FlyingAlert());
	}
	
	IEnumerator FlyingAlert()
	{
		Flywarning.SetActive(true);
		FlyToggle.gameObject.GetComponent<Animator>().enabled = true;
		yield return new WaitForSeconds(5);
		Flywarning.SetActive(false);
		FlyToggle.gameObject.GetComponent<Animator>().enabled = false;
	}
	
	
	// update time slider
	public void UpdateStats() {

			// Timer counts down in scaled seconds, so pausing stops it. The ispopUpShow flag keeps
			// ShowGameOver from firing again on later frames.
			if (Timer > 0) {
					Timer -= Time.deltaTime;
					TimeSlider.value = Timer;


			} else if (!ispopUpShow) {
					ShowGameOver ();
					ispopUpShow = true;
			}


	}

	// not used (for debug only)
	public void AdjustThrottle(float val) {
	}

	// refill fuel
	public void RefillFuel () {

		// Clearing the flag lets the next empty tank trigger OnFuelEnded again.
		FuelBar.value = 100;
		isFuelEndedShown = false;
		

	}

	// toggle landing or flying
	public void ToggleFlyover() {
		Debug.Log ("isDriving" + isDriving);

		// While driving, this branch takes off and the other one lands.
		if (isDriving) 
		{
			// Take-off needs fuel above 0; with an empty tank the warning shows for 3 seconds
			// instead.
			if (FuelBar.value > 0) {

				LandCar.SetActive (false);
				FlyingCar.SetActive (true);

				// The flying car takes the land car's position and rotation so the switch happens
				// in place.
				FlyingCar.transform.position = LandCar.transform.position;
				FlyingCar.transform.localRotation = LandCar.transform.localRotation;
				Camera.target = FlyingCar.transform;

				//wings animation codez
				WingsOn.GetComponent<Animation> ().Play ("wings");
				FlyToggle.GetComponent<Image> ().sprite = Fly_on;

				isDriving = false;
				isFlyFuel = true;
				// "isfly" is stored as 1 while flying and 0 on land.
				PlayerPrefs.SetInt ("isfly", 1);
			}
			else
			{
				Debug.Log("Fuel Is Ended");
				FuelWarning.SetActive(true);
				Invoke("DisableWarning", 3);
			}
		}
		else if (!isDriving && FlyingCar.GetComponent<HelicopterController>().IsOnGround) {

				// Reached only when flying and the HelicopterController reports IsOnGround, so
				// pressing the toggle in the air does nothing.
				LandCar.SetActive (true);
				FlyingCar.SetActive (false);

				LandCar.transform.position = FlyingCar.transform.position;
				LandCar.transform.localRotation = FlyingCar.transform.localRotation;

				Camera.target = LandCar.transform;

				//wings animation codez
				WingsOff.GetComponent<Animation> ().Play ("wingsclose");
				FlyToggle.GetComponent<Image> ().sprite = Fly_of;
				isDriving = true;
				isFlyFuel = false;
				PlayerPrefs.SetInt ("isfly", 0);
		}


	}

	/// <summary>
	/// Performs the same swap back to the land car as a landing, but without the IsOnGround check,
	/// and then shows the fuel warning.
	/// </summary>
	public void OnFuelEnded()
	{
		LandCar.SetActive (true);
		FlyingCar.SetActive (false);
		
		LandCar.transform.position = FlyingCar.transform.position;
		LandCar.transform.localRotation = FlyingCar.transform.localRotation;
		
		Camera.target = LandCar.transform;
		
		//wings animation codez
		WingsOff.GetComponent<Animation> ().Play ("wingsclose");
		FlyToggle.GetComponent<Image> ().sprite = Fly_of;
		isDriving = true;
		isFlyFuel = false;
		PlayerPrefs.SetInt ("isfly", 0);
				
		FuelWarning.SetActive(true);
		Invoke("DisableWarning", 3);
		
	}

	public void DisableWarning()
	{
		FuelWarning.SetActive(false);
	}


	public void DestroyCar(Collision col) {
		// Spawns the explosion at the first contact point and removes it after 2 seconds, so the
		// collision must have at least one contact.
		Destroy (Instantiate (Explosion, col.contacts [0].point, Explosion.transform.rotation), 2f);
		Destroy(LandCar);
		Invoke ("ShowGameOver", 0.5f);
	}

	public void ShowGameOver() {
		// Reached from the timer running out, HelicopterBusted and DestroyCar.
		Advertisement.Show();
		Hud.SetActive(false);
		GameOver.SetActive (true);
		Time.timeScale = 0;
	}

	public void ShowLevelComplete()
	{
		// UnlockLevel rises to the level after the completed one, never falls, and the
		// isIncremented flag lets it change only once per scene.
		if (!isIncremented) {
			// Finishing level 3 with UnlockLevel 2 stores max(2, 4) = 4. Replaying level 1
			// afterwards keeps max(4, 2) = 4.
			PlayerPrefs.SetInt ("UnlockLevel",System.Math.Max (PlayerPrefs.GetInt ("UnlockLevel", 1), PlayerPrefs.GetInt ("Level", 1) + 1));
			isIncremented=true;
		}

		Hud.SetActive(false);
		LevelComplete.SetActive(true);
		Advertisement.Show();
		Time.timeScale = 0;
	}

	private void setLevels()
	{
		// Level N activates Levels[N-1]; a value outside 1 to 10 activates none.
		int level = PlayerPrefs.GetInt("Level", 1);
		switch (level) {
		case 1:
			Levels[0].SetActive(true);
			break;
		case 2:
			Levels[1].SetActive(true);
			break;
		case 3:
			Levels[2].SetActive(true);
			break;
		case 4:
			Levels[3].SetActive(true);
			break;
		case 5:
			Levels[4].SetActive(true);
			break;
		case 6:
			Levels[5].SetActive(true);
			break;
		case 7:
			Levels[6].SetActive(true);
			break;
		case 8:
			Levels[7].SetActive(true);
			break;
		case 9:
			Levels[8].SetActive(true);
			break;
		case 10:
			Levels[9].SetActive(true);
			break;
		}

	}

	public void OnGamePlayButtons(string name)
	{
		switch (name)
		{
			case "home":
			Time.timeScale = 1;
			Loading.SetActive(true);
			// Only "home" passes a scene name; "retry" and "next" just activate Loading.
			Loading.GetComponent<LoadingScreen>().getSceneName("MainMenu");
				break;
			case "retry":
			Time.timeScale = 1;
			Loading.SetActive(true);
				break;
			case "rate":
			Application.OpenURL(rateUrl);
				break;
			case "next":
			Time.timeScale = 1;
			// Level is raised before loading, so the stored level that setLevels and SetLevelTimer
			// read is already the new one.
			PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level", 1) + 1);
			Loading.SetActive(true);
				break;
			case "pause":
			GameObject admob = GameObject.Find("Admob");
			if (admob)
			{
				// The interstitial is shown only if an "Admob" object exists in the scene.
				admob.GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
			}
			PauseDialogue.SetActive(true);
			Time.timeScale = 0;
				break;
			case "resume":
			PauseDialogue.SetActive(false);
			Time.timeScale = 1;
				break;
			case "ok":
			AlertDialog.SetActive(false);
			Hud.SetActive(true);
			Time.timeScale = 1;
				break;
		}
	}

	public void SetLevelTimer()
	{
		// Level 1 gets 100 seconds and level 10 gets 170. Any other level keeps the Timer value
		// set in the inspector.
		switch (PlayerPrefs.GetInt("Level", 1)) {
		case 1:
			Timer = 60f+40f;
			break;
		case 2:
			Timer = 70f+50f;
			break;
		case 3:
			Timer = 70f+60f;
			break;
		case 4:
			Timer = 70f+70f;
			break;
		case 5:
			Timer = 75f+70f;
			break;
		case 6:
			Timer = 75f+75f;
			break;
		case 7:
			Timer = 75f+85f;
			break;
		case 8:
			Timer = 75f+85f;
			break;
		case 9:
			Timer = 77f+88f;
			break;
		case 10:
			Timer = 80f+90f;
			break;
		}

		// Matching the slider's max to the starting time makes the bar start full and empty as
		// Timer falls.
		TimeSlider.maxValue=Timer;
	}
}
