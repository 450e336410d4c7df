/*
 * Runs the game screen. Start sets time running, hides both end screens, switches from menu to
 * game music when sound1 is not 1, and shows the single control panel picked by Controller.
 * LevelUpCar activates the bus in MyBus and tunes it from the upgrade prefs. GameOver and
 * FullGameOver freeze time behind the game-over screen, with or without the continue button.
 * Continue refills the target bus's life and restarts time. GameWin stores the level's star and
 * opens the next level.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game screen: bus upgrades, control panel, music, game over, continue and win.
/// </summary>
public class Play_Area : MonoBehaviour
{

	public Canvas GameOverScreen, WinScreen;
	public GameObject ContinueButton;
	public RawImage GameOverImg;
	public Texture[] GameOverTex;

	public GameObject ArrowControl, TiltControl, SteeringControl;

	void Start ()
	{
		Time.timeScale = 1f;
		GameOverScreen.enabled = false;
		WinScreen.enabled = false;

		if (PlayerPrefs.GetInt ("sound1") != 1) {
			GameObject _forSound = GameObject.Find ("forSound");
			if (_forSound) {
				BGSound bg = _forSound.GetComponent<BGSound> ();
				bg.bgStop ();
				bg.playAreaPlay ();
			}
		}

		int controller = PlayerPrefs.GetInt ("Controller");
		ArrowControl.SetActive (controller == 0);
		TiltControl.SetActive (controller == 1);
		SteeringControl.SetActive (controller == 2);
	}

	public void LevelUpCar ()
	{
		GameObject[] buses = GetComponent<RMCSmoothCamera> ().UserBus;
		int bus = PlayerPrefs.GetInt ("MyBus");
		for (int i = 0; i < buses.Length; i++) {
			buses [i].SetActive (i == bus);
		}

		RCC_CarControllerV3 car = buses [bus].GetComponent<RCC_CarControllerV3> ();
		// Each stat grows linearly with its upgrade value: CarSpeed 0.5 gives 110, CarBrake 1
		// gives 4000, and CarSteering 0 gives 20.
		car.maxspeed = 80f + 60f * PlayerPrefs.GetFloat ("CarSpeed" + bus);
		car.brakeTorque = 2000f + 2000f * PlayerPrefs.GetFloat ("CarBrake" + bus);
		car.steerAngle = 20f + 20f * PlayerPrefs.GetFloat ("CarSteering" + bus);
	}

	public void GameOver ()
	{
		GameOverScreen.enabled = true;
		ContinueButton.SetActive (true);
		Time.timeScale = 0f;
	}

	public void FullGameOver ()
	{
		GameOverScreen.enabled = true;
		ContinueButton.SetActive (false);
		Time.timeScale = 0f;
	}

	public void ContinueClick ()
	{
		GameObject _Mobile_AD = GameObject.Find ("Mobile_AD");
		if (_Mobile_AD) {
			PlayerPrefs.SetInt ("Continue", 1);
			GoogleMobileAdsDemoScript myads = _Mobile_AD.GetComponent<GoogleMobileAdsDemoScript> ();
			myads.Show_R ();
		}
	}

	public void Continue ()
	{
		GameOverScreen.enabled = false;
		// This needs StartM to have set the camera's target first.
		GetComponent<RMCSmoothCamera> ().target.GetComponent<CarDriver> ().CarLife.fillAmount = 1f;
		Time.timeScale = 1f;
	}

	public void GameWin ()
	{
		WinScreen.enabled = true;

		int level = PlayerPrefs.GetInt ("Level");
		PlayerPrefs.SetInt (level + "_STAR", 1);
		// The unlocked level only rises and stops at 25. Winning level 3 with unlockLevel already
		// at 5 leaves it at 5.
		if (level < 25 && PlayerPrefs.GetInt ("unlockLevel") < level + 1) {
			PlayerPrefs.SetInt ("unlockLevel", level + 1);
		}

		if (PlayerPrefs.GetInt ("sound1") != 1) {
			GameObject _forSound = GameObject.Find ("forSound");
			if (_forSound) {
				_forSound.GetComponent<BGSound> ().StarSound.Play ();
			}
		}
	}

	public void RestartClick ()
	{
		Application.LoadLevel ("Loading");
	}

	public void HomeClick ()
	{
		if (PlayerPrefs.GetInt ("sound1") != 1) {
			GameObject _forSound = GameObject.Find ("forSound");
			if (_forSound) {
				BGSound bg = _forSound.GetComponent<BGSound> ();
				bg.playAreaStop ();
				bg.bgPlay ();
			}
		}
		Application.LoadLevel ("Choose_Level");
	}
}
