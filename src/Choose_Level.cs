using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Level selection screen. It opens level tiles up to unlockLevel and stores the chosen level
/// number in "Level" before StartClick loads the Loading scene.
/// </summary>
public class Choose_Level : MonoBehaviour
{


	/// <summary>
	///
	///
	/// ControllerAlert : activates when to choose controls
	/// FreeCoinAlert : activates when user wants free Coin
	/// NoInternetAlert : activates when no internet is working in coroutine
	/// TaskAlert : activates when level is to be loaded
	///
	/// </summary>
	 
	public Canvas ControllerAlert, FreeCoinAlert, NoInternetAlert ,TaskAlert;

	/// <summary>
	///
	/// FreeCoinB : FreeCoin Button
	/// CoinBox : Player Coins are shown here
	/// FreeCoinAlertText : Coin is shown in WatchVideo Alert
	/// Level_NoText : shows on which level to unlock bus by watching Ad
	///
	/// </summary>
	public Button FreeCoinB;
	public Text CoinBox,FreeCoinAlertText,Level_NoText;

	/// <summary>
	///
	/// Star : it shows star when level is cleared
	/// StarTex : Two textures the cleared and disappeared
	/// Lock : it shows lock when level is locked
	/// LockTex : Two textures , lock and open
	/// LevelImg : corresponding to which level is achieved
	/// LevelTex : Different levels image
	///
	/// </summary>
	public RawImage[] Star,Lock,LevelImg;
	public Texture[] StarTex,LockTex,LevelTex;

	//Arrow and Sterring control... configuration and settings
	public RawImage ArrowImg,SterringImg,TiltImg,SoundImg,Dot;
	public Texture[] Arrow,Sterring,Tilt,Sound,DotTex;

	/// <summary>
	/// TimeText : Time is shown here for free Coin
	/// IntimeText : Time is shown here for level time limitation
	/// </summary>
	public Text TimeText,IntimeText;

	/// <summary>
	/// LevelTime : shows all level time limits
	/// </summary>
	public string[] LevelTime;

	void OnEnable()
	{
		// This keeps the WaitForSeconds countdown running if a previous scene left the time scale
		// paused.
		Time.timeScale = 1f;
		if (Splash.Counter > 0)
		{
			TimeText.text = "00:" + Splash.Counter.ToString("00");
			TimeText.enabled = true;
			StartCoroutine("HideFreeCoinButton2");

		}
		else
		{
			TimeText.enabled = false;
		}

		int SoundON = PlayerPrefs.GetInt ("soundImage");
		// A "soundImage" value of 1 means muted. Index 0 of Sound and DotTex is the off look and
		// index 1 the on look, so the default 0 shows sound on.
		if (SoundON != 1) {
			SoundImg.texture = Sound [1];
			Dot.texture = DotTex [1];
		} else {
			SoundImg.texture = Sound [0];
			Dot.texture = DotTex [0];
		}
	}

	void Start ()
	{
		
		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();
		FreeCoinAlertText.text = PlayerPrefs.GetInt ("GetCoins").ToString ();
		Level_NoText.text = PlayerPrefs.GetInt ("unlockLevel").ToString ();

		ControllerAlert.enabled = false;
		FreeCoinAlert.enabled = false;
		NoInternetAlert.enabled = false;
		TaskAlert.enabled = false;

		setStar_LockTexture ();
		ChangeControlls ();
	}

	void ChangeControlls ()
	{
		// Controller values are 0 for arrows, 1 for tilt and 2 for the wheel, matching
		// Arrow_Click, Tilt_Click and Steering_Click. Texture index 1 marks the chosen one. Any
		// other value keeps the editor textures.
		if (PlayerPrefs.GetInt ("Controller") == 2) {
			ArrowImg.texture = Arrow [0]; 
			SterringImg.texture = Sterring [1];
			TiltImg.texture = Tilt [0];

		} else if (PlayerPrefs.GetInt ("Controller") == 0) {
			ArrowImg.texture = Arrow [1];
			SterringImg.texture = Sterring [0];
			TiltImg.texture = Tilt [0];

		} else if (PlayerPrefs.GetInt ("Controller") == 1) {
			ArrowImg.texture = Arrow [0];
			SterringImg.texture = Sterring [0];
			TiltImg.texture = Tilt [1];

		}
	}

	//STAR and Lock Texture
	void setStar_LockTexture()
	{
		int unlockNumber = PlayerPrefs.GetInt ("unlockLevel");
		// Levels 1 to unlockLevel are opened, so Star, Lock and LevelImg need at least that many
		// entries. Star keys are 1-based ("3_STAR" for index 2), and their value indexes StarTex.
		for (int i = 0; i < unlockNumber; i++) 
		{
			string temp = (i+1) + "_STAR";
			Star [i].texture = StarTex [PlayerPrefs.GetInt(temp)];
			Lock [i].texture = LockTex [1];
			LevelImg[i].texture = LevelTex[1];
		}
	}

	// Update is called once per frame
	void Update ()
	{
		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();
	}

	//Back Button Click
	public void Back_Click()
	{
		ClickSound ();
		Application.LoadLevel ("Choose_Bus");
	}


	//click sound
	void ClickSound()
	{
		int temp = PlayerPrefs.GetInt ("sound1");
		if (temp != 1)
		{
			GameObject _forSound = GameObject.Find ("forSound");

			if (_forSound) {
				BGSound bg = _forSound.GetComponent<BGSound> ();
				bg.BTEffect ();
			}
		}
	}




	//Taking user on clicked level
	public void LevelClick(int LevelNumber)
	{
		ClickSound ();

		// LevelNumber is 1-based. A level opens only when unlockLevel is at least that number, and
		// LevelTime needs an entry for it: level 3 reads LevelTime[2].
		if (PlayerPrefs.GetInt ("unlockLevel") >= LevelNumber) 
		{
			IntimeText.text = LevelTime [LevelNumber - 1];
			TaskAlert.enabled = true;
			TaskAlert.GetComponent<Animation> ().Play ("TaskOpen");
			// StartClick loads without checking, so it uses the last level saved here.
			PlayerPrefs.SetInt ("Level", LevelNumber);
		}


	}

	public void CancleClick()
	{
		ClickSound ();
		TaskAlert.GetComponent <Animation> ().Play ("TaskClose");
	}

	public void StartClick()
	{
		ClickSound ();
		Application.LoadLevel("Loading");
	}

	public void NoInternetOkClick()
	{
		ClickSound ();
		NoInternetAlert.enabled = false;
	}


	//FreeCoin Ad click
	public void FreeCoinAddClick()
	{
		ClickSound ();
		FreeCoinAlertText.text = PlayerPrefs.GetInt ("GetCoins").ToString ();
		FreeCoinAlert.enabled = true;
	}

	//closing of free coin add
	public void FreeCoinCloseClick()
	{
		ClickSound ();

		FreeCoinAlert.enabled = false;
	}

	//activating free coin add click
	public void WatchVideoClick()
	{
		ClickSound ();
		//check internet connection
		FreeCoinAlert.enabled = true;
		StartCoroutine ("CheckInternetConnection");
	}

	//checking internet conncetion
	IEnumerator CheckInternetConnection() 
	{
		FreeCoinAlert.enabled = false;
		WWW www = new WWW("http://google.com");

		yield return www;

		if (www.error == null)
		{
			PlayerPrefs.SetInt ("FreeCoinClick", 1);
			GameObject _Mobile_AD = GameObject.Find ("Mobile_AD");
			if (_Mobile_AD) {
				GoogleMobileAdsDemoScript myads = _Mobile_AD.GetComponent<GoogleMobileAdsDemoScript> ();
				myads.Show_R ();
			}
			// A 30-second cooldown, shared with Choose_Bus through Splash.Counter.
			Splash.Counter = 30;
			StartCoroutine ("HideFreeCoinButton2");
		}
		else
		{
			NoInternetAlert.enabled = true;
		}
		StopCoroutine ("CheckInternetConnection");
	}

	//viewing time before providing free coins
	IEnumerator HideFreeCoinButton2 ()
	{
		FreeCoinB.interactable = false;
		TimeText.text = "00:" + Splash.Counter.ToString ("00");
		TimeText.enabled = true;
		while (true) {
			yield return new WaitForSeconds (1f);
			Splash.Counter--;
			TimeText.text = "00:" + Splash.Counter.ToString ("00");
			if (Splash.Counter <= 0) {
				FreeCoinB.interactable = true;
				TimeText.enabled = false;
				StopCoroutine ("HideFreeCoinButton2");
			}
		}

	}
		
	//activating settings alert
	public void SettingClick()
	{
		ClickSound ();
		ControllerAlert.enabled = true;
	}


	//closing of settings
	public void CloseSettingClick()
	{
		ClickSound ();
		ControllerAlert.enabled = false;
	}

	//for selecting arrow kind of setting
	public void Arrow_Click()
	{
		ClickSound ();
		ArrowImg.texture = Arrow [1];
		SterringImg.texture = Sterring [0];
		TiltImg.texture = Tilt [0];

		PlayerPrefs.SetInt ("Controller",0);
	}
	//for selecting steering wheel kind of setting
	public void Steering_Click()
	{

		ClickSound ();
		SterringImg.texture = Sterring [1];
		ArrowImg.texture = Arrow [0];
		TiltImg.texture = Tilt [0];

		PlayerPrefs.SetInt ("Controller",2);
	}
	//for selecting accerometer  kind of setting
	public void Tilt_Click()
	{
		ClickSound ();
		TiltImg.texture = Tilt [1];
		SterringImg.texture = Sterring [0];
		ArrowImg.texture = Arrow [0];

		PlayerPrefs.SetInt ("Controller",1);
	}

	//setting on and off for sound in the game
	public void musicOnOff()
	{
		int musicON = PlayerPrefs.GetInt ("sound1");
		// A "sound1" value of 0 means sound is on, so this branch mutes. It saves 1 in sound1 and
		// soundImage so that ClickSound and OnEnable agree.
		if (musicON == 0) 
		{
			GameObject _forSound = GameObject.Find ("forSound");
			BGSound bg = _forSound.GetComponent<BGSound> ();
			bg.bgStop ();
			bg.playAreaStop ();
			SoundImg.texture = Sound [0];
			Dot.texture = DotTex [0];
			PlayerPrefs.SetInt ("sound1", 1);
			PlayerPrefs.SetInt ("allSound", 1);
			PlayerPrefs.SetInt ("soundImage",1);
		} else 
		{
			GameObject _forSound = GameObject.Find ("forSound");
			BGSound bg = _forSound.GetComponent<BGSound> ();
			bg.bgPlay ();
			bg.playAreaStop ();
			SoundImg.texture = Sound [1];
			Dot.texture = DotTex [1];
			PlayerPrefs.SetInt ("sound1", 0);
			PlayerPrefs.SetInt ("allSound", 1);
			PlayerPrefs.SetInt ("soundImage",0);
		}
	}
	void OnDisable()
	{
		if (Splash.Counter > 0) 
		{
			StopCoroutine ("HideFreeCoinButton2");
		}
	}
}
