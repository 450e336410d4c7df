using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

/// <summary>
/// Bus selection screen. The chosen bus index is kept in PlayerPrefs "MyBus", and every per-bus key
/// is built from it, so ShowCar must write it before ShowCarDetail or Bus_Select read it.
/// </summary>
public class Choose_Bus : MonoBehaviour
{

	/// <summary>
	/// Alert canvas
	///
	/// UpgradeAlert : activates when buses are upgraded
	/// ClearLevel : activates when bus has to unlock by watching ad
	/// NotEnoughCoinAlert : activates when coin is not enough to upgrade bus
	/// FreeCoinAlert : activates when to view ad for free Coin
	/// FaceBookAlert : activates when click on facebook button
	/// NoInternetAlert : activates when internet is not working by checking coroutine
	/// LockAlert : activates when bus is locked
	/// </summary>

	public Canvas UpgradeAlert,FreeCoinAlert,NotEnoughCoinAlert,ClearLevel,FaceBookAlert,NoInternetAlert, LockAlert;

	/// <summary>
	/// The unlockall.
	/// </summary>
	public GameObject unlockall;

	/// <summary>
	///
	/// FreeCoinB : FreeCoin Button
	/// CoinBox : Player Coins are shown here
	/// FreeCoinAlertText : Coin is shown in WatchVideo Alert
	/// Level_NoText : shows on which level to unlock bus by watching Ad
	/// ClearLevelText : shows current Level
	///
	/// </summary>


	public Button FreeCoinB;
	public Text CoinBox,FreeCoinAlertText,Level_NoText,ClearLevelText;

	/// <summary>
	/// Contains all gameobjects name which comprises of buses
	/// </summary>
	public GameObject[] User_Bus;

	int _Current;
	int Current_ID;

	/// <summary>
	///
	/// BreakCoinText : To show break price
	/// SteeringCoinText : To show Steering price
	/// SpeedCoinText : To show Speed price
	/// BreakLevelText : To show break current level
	/// SteeringLevelText : To show Steering current level
	/// SpeedLevelText : To show Speed current level
	/// DetailUpgradeText : To show type of upgradation( break, speed or steering)
	/// CoinUpgradeText : To show upgrade cost
	/// UpgradeButtons : There are three upgrade buttons (break, speed and steering)
	/// </summary>
	public Text BreakCoinText,SteeringCoinText,SpeedCoinText,BreakLevelText,SteeringLevelText,SpeedLevelText,DetailUpgradeText,CoinUpgradeText;
	public Button[] UpgradeButtons;

	bool Brake,Speed,Steering;

	/// <summary>
	/// TimeText : Time is shown here for free Coin
	/// </summary>
	public Text TimeText;

	/// <summary>
	/// BusPos : position of buses
	/// </summary>
	Vector3[] BusPos = new Vector3[4];

	void OnEnable()
	{
		// The free coin countdown waits with WaitForSeconds, which scales with Time.timeScale, so
		// a paused scale left by a previous scene would freeze the timer.
		Time.timeScale = 1f;

		// Splash.Counter is static, so a countdown started on another screen resumes here with its
		// remaining seconds.
		if (Splash.Counter > 0)
		{
			TimeText.text = "00:" + Splash.Counter.ToString("00");
			TimeText.enabled = true;
			StartCoroutine("HideFreeCoinButton1");

		}
		else
		{
			TimeText.enabled = false;
		}
	}


	// Use this for initialization
	void Start () 
	{
		UpgradeAlert.enabled = false;
		NotEnoughCoinAlert.enabled = false;
		ClearLevel.enabled = false;
		FaceBookAlert.enabled = false;
		NoInternetAlert.enabled = false;
		LockAlert.enabled = false;


		// BusPos holds only four entries, so User_Bus must have at most four buses. Start
		// positions are captured here so ShowCar can return a bus to its spot.
		for (int i = 0; i < User_Bus.Length; i++)
		{
			BusPos [i] = User_Bus [i].transform.localPosition;
		}

		// Each visit to this screen starts at the first bus, whatever was selected before.
		_Current = 0;
		PlayerPrefs.SetInt ("MyBus", _Current);

		ShowCar (_Current);


		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();
		FreeCoinAlertText.text = PlayerPrefs.GetInt ("GetCoins").ToString ();
		Level_NoText.text = PlayerPrefs.GetInt ("unlockLevel").ToString ();

		ShowCarDetail ();

		Bus_Select ();
	}

	//for showing distinct level in bus
	void ShowCarDetail()
	{
		// The current level key has the bus index as a suffix ("CarSpeedLevel2") and the max level
		// key has it as a prefix ("2SpeedLevel"), so swapping the order reads another value. At
		// max level the price is hidden.
		int SpeedUpgr =PlayerPrefs.GetInt("CarSpeedLevel"+PlayerPrefs.GetInt("MyBus"));
		if (SpeedUpgr == PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"SpeedLevel")) {
			SpeedLevelText.text = "Max.";
			SpeedCoinText.enabled = false;
		}
		else{
			// The next level costs base times (current + 1), so speed at level 2 costs 500 * 3 =
			// 1500. Brake uses 300 and steering 400, and the Upgrade methods charge the same
			// amounts.
			int  x = 500*(SpeedUpgr+1);
			SpeedLevelText.text = "Level "+ SpeedUpgr;
			SpeedCoinText.text = x.ToString();
			SpeedCoinText.enabled = true;
		}


		int BreakUpgr = PlayerPrefs.GetInt("CarBrakeLevel"+PlayerPrefs.GetInt("MyBus"));
		if (BreakUpgr == PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"BrakeLevel")) {
			BreakLevelText.text = "Max.";
			BreakCoinText.enabled = false;
		}
		else{

			int y = 300*(BreakUpgr+1);
			BreakCoinText.text = y.ToString();
			BreakLevelText.text = "Level "+ BreakUpgr;
			BreakCoinText.enabled = true;
		}

		int SteeringUpgr = PlayerPrefs.GetInt("CarSteeringLevel"+PlayerPrefs.GetInt("MyBus"));
		if (SteeringUpgr == PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"SteeringLevel")) {
			SteeringLevelText.text = "Max.";
			SteeringCoinText.enabled = false;
		}
		else{
			int  z = 400*(SteeringUpgr+1);
			SteeringCoinText.text = z.ToString();
			SteeringLevelText.text = "Level "+ SteeringUpgr;
			SteeringCoinText.enabled = true;
		}
	}

	//Upgrading bus brakes
	public void BrakePlusClick()
	{
		ClickSound ();
		// Only one of the three flags is set, so UpgradeYesClick buys the part clicked last.
		Brake = true;
		Steering = false;
		Speed = false;
		int BreakUpgr =PlayerPrefs.GetInt("CarBrakeLevel"+PlayerPrefs.GetInt("MyBus"));
		if (BreakUpgr < PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"BrakeLevel")) {
			UpgradeAlert.enabled = true;
		}
		DetailUpgradeText.text = "Brake : ";
		// The displayed price is copied, so BreakCoinText must already hold the current price from
		// ShowCarDetail or the last upgrade.
		CoinUpgradeText.text = BreakCoinText.text;
	}

	//Upgrading bus steering
	public void SteeringPlusClick()
	{
		ClickSound ();
		Steering = true;
		Speed = false;
		Brake = false;
		int SteeringUpgr = PlayerPrefs.GetInt("CarSteeringLevel"+PlayerPrefs.GetInt("MyBus"));
		if (SteeringUpgr < PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"SteeringLevel")) {
			UpgradeAlert.enabled = true;
		}
		DetailUpgradeText.text = "Steering : ";
		CoinUpgradeText.text = SteeringCoinText.text;
	}


	//Upgrading speed of bus
	public void SpeedPlusClick()
	{
		ClickSound ();
		Speed = true;
		Steering = false;
		Brake = false;
		int SpeedUpgr =PlayerPrefs.GetInt("CarSpeedLevel"+PlayerPrefs.GetInt("MyBus"));
		if (SpeedUpgr < PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"SpeedLevel")) {
			UpgradeAlert.enabled = true;
		}
		DetailUpgradeText.text = "Speed : ";
		CoinUpgradeText.text = SpeedCoinText.text;
	}

	//Activating  Upgrade Yes Click
	public void UpgradeYesClick ()
	{
		ClickSound ();
		// If no Plus button was clicked yet, no flag is set, nothing is bought and the alert just
		// closes.
		if (Brake) {
			UpgradeBrakeClick ();
		} else if (Speed) {
			UpgradeSpeedClick ();
		} else if (Steering) {
			UpgredSteering ();
		}
		UpgradeAlert.enabled = false;
	}

	//Upgrading brake part to buy coin
	public void UpgradeBrakeClick()
	{
		ClickSound ();

		int BreakUpgr =PlayerPrefs.GetInt("CarBrakeLevel"+PlayerPrefs.GetInt("MyBus"));
		// The charge is for the level being bought: going from 2 to 3 costs 3 * 300 = 900 coins,
		// the price shown before.
		BreakUpgr ++;
		// At max level nothing changes and no coins are taken.
		if (BreakUpgr > PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"BrakeLevel")) {
			return;
		}

		if(PlayerPrefs.GetInt ("Total_Coin") >= BreakUpgr * 300)
		{
			PlayerPrefs.SetInt("CarBrakeLevel"+PlayerPrefs.GetInt("MyBus"), BreakUpgr);
			// The stat is a per-bus value capped at 1.0. Each level adds 0.12, so 0.9 becomes 1.0,
			// not 1.02.
			float temp = PlayerPrefs.GetFloat ("CarBrake"+PlayerPrefs.GetInt("MyBus"));
			temp+=0.12f;
			if (temp >= 1.0f) {
				temp = 1.0f;
			}
			PlayerPrefs.SetFloat ("CarBrake"+PlayerPrefs.GetInt("MyBus"), temp);

			if (BreakUpgr == PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"BrakeLevel")) {
				BreakLevelText.text = "Max.";
				BreakCoinText.enabled = false;
			}
			else{
				int y = 300*(BreakUpgr+1);
				BreakLevelText.text = "Level "+ BreakUpgr;
				BreakCoinText.text = y.ToString();
				BreakCoinText.enabled = true;
			}
			// Coins are deducted last. The check above keeps the total from going below zero.
			PlayerPrefs.SetInt ("Total_Coin", PlayerPrefs.GetInt ("Total_Coin") - (BreakUpgr * 300));
		}
		else
		{
			//show msg that coing is not enough
			NotEnoughCoinAlert.enabled = true;
		}
	}


	//Upgrading Speed part to buy coin
	public void UpgradeSpeedClick()
	{
		int SpeedUpgr =PlayerPrefs.GetInt("CarSpeedLevel"+PlayerPrefs.GetInt("MyBus"));
		SpeedUpgr++;
		if (SpeedUpgr > PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"SpeedLevel")) {
			return;
		}
		if(PlayerPrefs.GetInt ("Total_Coin") >= SpeedUpgr * 500)
		{
			PlayerPrefs.SetInt("CarSpeedLevel"+PlayerPrefs.GetInt("MyBus"), SpeedUpgr);
			float temp = PlayerPrefs.GetFloat ("CarSpeed"+PlayerPrefs.GetInt("MyBus"));
			temp+=0.12f;
			if (temp >= 1.0f) {
				temp = 1.0f;
			}
			PlayerPrefs.SetFloat ("CarSpeed"+PlayerPrefs.GetInt("MyBus"), temp);

			if (SpeedUpgr == PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"SpeedLevel")) {
				SpeedLevelText.text = "Max.";
				SpeedCoinText.enabled = false;
			}
			else{
				int  z = 500*(SpeedUpgr+1);
				SpeedLevelText.text = "Level "+ SpeedUpgr;
				SpeedCoinText.text = z.ToString();
				SpeedCoinText.enabled = true;
			}
			PlayerPrefs.SetInt ("Total_Coin", PlayerPrefs.GetInt ("Total_Coin") - (SpeedUpgr * 500));
		}
		else
		{
			//show msg that coing is not enough
			NotEnoughCoinAlert.enabled = true;

		}

	}



	//Upgrading Steering part to buy coin
	public void UpgredSteering()
	{
		int SteeringUpgr =PlayerPrefs.GetInt("CarSteeringLevel"+PlayerPrefs.GetInt("MyBus"));
		SteeringUpgr++;
		if (SteeringUpgr > PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"SteeringLevel")) {
			return;
		}
		if(PlayerPrefs.GetInt ("Total_Coin") >= SteeringUpgr * 400)
		{
			PlayerPrefs.SetInt("CarSteeringLevel"+PlayerPrefs.GetInt("MyBus"), SteeringUpgr);
			float temp = PlayerPrefs.GetFloat ("CarSteering"+PlayerPrefs.GetInt("MyBus"));
			temp+=0.12f;
			if (temp >= 1.0f) {
				temp = 1.0f;
			}
			PlayerPrefs.SetFloat ("CarSteering"+PlayerPrefs.GetInt("MyBus"), temp);

			if (SteeringUpgr == PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBus")+"SteeringLevel")) {
				SteeringLevelText.text = "Max.";
				SteeringCoinText.enabled = false;
			}
			else{
				int  z = 400*(SteeringUpgr+1);
				SteeringCoinText.text = z.ToString();
				SteeringLevelText.text = "Level "+ SteeringUpgr;
				SteeringCoinText.enabled = true;
			}
			PlayerPrefs.SetInt ("Total_Coin", PlayerPrefs.GetInt ("Total_Coin") - (SteeringUpgr * 400));
		}
		else
		{
			//show msg that coin is not enough
			NotEnoughCoinAlert.enabled = true;

		}

	}

	// Update is called once per frame
	void Update ()
	{
		// Refreshed every frame so coins changed by upgrades or ad rewards show at once.
		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();
		if (FaceBookAlert.enabled)
		{
			// Any held touch or mouse press closes the Facebook alert, and the close animation is
			// restarted each frame while it is held.
			if (Input.GetMouseButton (0))
			{
				FaceBookAlert.GetComponent <Animation> ().Play ("FacebookClose");
			}
		}
	}


	//Back Button Click
	public void Back_Click()
	{
		ClickSound ();
		SceneManager.LoadScene("Splash");



	}


	//Play Button Click
	public void Play_Click()
	{
		ClickSound ();
		// A locked bus cannot go on to level selection.
		if (PlayerPrefs.GetInt (PlayerPrefs.GetInt ("MyBus") + "UnLock") == 1){
			SceneManager.LoadScene("Choose_Level");
		}
	}


	//Next Button Click
	public void Forword ()
	{
		ClickSound ();

		Current_ID++;
		ShowCar (_Current +1);

		Bus_Select ();

		ShowCarDetail ();

	}

	//Back Button click
	public void Backword ()
	{
		ClickSound ();
		Current_ID--;


		ShowCar(_Current -1);

		Bus_Select ();

		ShowCarDetail ();


	}
		




	/// <summary>
	/// The index wraps both ways: -1 gives the last bus and Length gives 0, so Forword and Backword
	/// cycle. Only one bus is active at a time.
	/// </summary>
	public void ShowCar (int ID)
	{

		//if..loop is for getting rid of the negative and plus index, and setting the loop
		if (ID < 0) {
			ID = User_Bus.Length - 1;
		} else if (ID > User_Bus.Length - 1)
			ID = 0;



		User_Bus [_Current].GetComponent<Rigidbody> ().inertiaTensor = new Vector3(1, 1, 1);
		User_Bus [_Current].SetActive (false);


		_Current = ID;


		// Returns the bus to its captured start position so movement from an earlier showing does
		// not carry over.
		User_Bus [_Current].transform.localPosition = BusPos [_Current];  

		//re-enable the next bus
		User_Bus [_Current].SetActive (true);
		// Persisted so that ShowCarDetail, Bus_Select and the unlock methods refer to this bus.
		PlayerPrefs.SetInt ("MyBus", ID);

	}

	//upgrade alert
	public void UpgradeNoClick()
	{
		ClickSound ();
		UpgradeAlert.enabled = false;
	}

	//activating lock tags in case of unlocking
	public void Bus_Select()
	{
		// A locked bus shows the lock alert and the unlock-all object, and all upgrade buttons are
		// disabled.
		if (PlayerPrefs.GetInt (PlayerPrefs.GetInt ("MyBus") + "UnLock") == 1) {
			LockAlert.enabled = false;
			unlockall.SetActive (false);
			foreach (var item in UpgradeButtons) {
				item.interactable = true;
			}
		} else {
			LockAlert.enabled = true;
			unlockall.SetActive (true);
			foreach (var item in UpgradeButtons) {
				item.interactable = false;
			}
		}
	}

	//Video Ad click
	public void Watch_Video()
	{

			ClickSound ();
			// The ad unlock is offered only once unlockLevel passes the bus requirement. With
			// CarUnlock 5, unlockLevel 6 allows it, while 5 shows ClearLevel with 5.
			if (PlayerPrefs.GetInt ("unlockLevel") > PlayerPrefs.GetInt ("CarUnlock" + PlayerPrefs.GetInt ("MyBus"))) {
				GameObject _Mobile_AD = GameObject.Find ("Mobile_AD");
				if (_Mobile_AD) {
					// This is set before the ad is shown. The free coin path sets FreeCoinClick
					// instead.
					PlayerPrefs.SetInt ("VideoClick", 1);
					GoogleMobileAdsDemoScript myads = _Mobile_AD.GetComponent<GoogleMobileAdsDemoScript> ();
					myads.Show_R ();
				}
			} else {
				ClearLevel.enabled = true;
				ClearLevelText.text = PlayerPrefs.GetInt("CarUnlock"+PlayerPrefs.GetInt("MyBus")).ToString();
			}
	}

	//Closing clear level msg
	public void CloseCarMsg()
	{
		ClickSound ();
		ClearLevel.enabled = false;	
	}
	public void CloseNotEnoughCoin()
	{
		ClickSound ();
		NotEnoughCoinAlert.enabled = false;
	}

	public void CloseNoInternet()
	{
		ClickSound ();
		NoInternetAlert.enabled = false;
	}


	//Unlocking particular car by in app purchase
	public void UnlockCarClick()
	{
		ClickSound ();
		int index = PlayerPrefs.GetInt ("MyBus");
		GameObject _Mobile_AD = GameObject.Find ("Mobile_AD");
		if (_Mobile_AD) {

			JalrolixInApp bp = _Mobile_AD.GetComponent<JalrolixInApp> ();
			if (bp) {
				// Only buses 1 to 3 have a purchase. For bus 0 nothing happens.
				if (index == 1) {
					bp.Car1UnlockClick ();
				} else if (index == 2) {
					bp.Car2UnlockClick ();
				} else if(index == 3){
					bp.Car3UnlockClick ();
				}
			}
		}
	}

	//Unlocking all cars by in app purchase
	public void UnlockAllCarClick()
	{
		ClickSound ();
		GameObject _Mobile_AD = GameObject.Find ("Mobile_AD");
		if (_Mobile_AD) {

			JalrolixInApp bp = _Mobile_AD.GetComponent<JalrolixInApp> ();
			if (bp)
				bp.CarUnlockAllClick ();
		}
	}

	//click sound
	void ClickSound()
	{
		int temp = PlayerPrefs.GetInt ("sound1");
		// A "sound1" value of 1 means sounds are off. Choose_Level.musicOnOff sets it when muting.
		if (temp != 1)
		{
			
			GameObject _forSound = GameObject.Find ("forSound");

			// If no object named forSound exists, the click stays silent.
			if (_forSound) {
				BGSound bg = _forSound.GetComponent<BGSound> ();
				bg.BTEffect ();
			}
		}
	}

	//facebook button click
	public void FaceBookClick()
	{
		ClickSound ();
		FaceBookAlert.enabled = true;
		FaceBookAlert.GetComponent <Animation> ().Play("FacebookOpen");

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

	//checking for present internet connection
	IEnumerator CheckInternetConnection() 
	{
		FreeCoinAlert.enabled = false;
		// Any load error on this request counts as no connection. A success shows the ad and
		// starts a 30-second cooldown.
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
			// This cooldown is shared with Choose_Level through Splash.Counter.
			Splash.Counter = 30;
			StartCoroutine ("HideFreeCoinButton1");

		}
		else
		{
			NoInternetAlert.enabled = true;
		}
		StopCoroutine ("CheckInternetConnection");
	}

	//time shows to view of free coin
	IEnumerator HideFreeCoinButton1 ()
	{
		FreeCoinB.interactable = false;
		TimeText.text = "00:" + Splash.Counter.ToString ("00");
		TimeText.enabled = true;
		// The loop has no exit of its own. The named StopCoroutine ends it once the counter
		// reaches zero.
		while (true) {
			yield return new WaitForSeconds (1f);
			Splash.Counter--;
			TimeText.text = "00:" + Splash.Counter.ToString ("00");
			if (Splash.Counter <= 0) {
				FreeCoinB.interactable = true;
				TimeText.enabled = false;
				StopCoroutine ("HideFreeCoinButton1");
			}
		}

	}

	void OnDisable()
	{
		if (Splash.Counter > 0) 
		{
			StopCoroutine ("HideFreeCoinButton1");
		}
	}



}
