/*
 * Keeps one persistent object that seeds first-run player data in PlayerPrefs, loads bottom and
 * top banners, an interstitial and a rewarded video, and reacts to their events. Start reads the
 * saved interstitial pacing, sets the ad unit ids and requests each ad; Show_I and Show_R show an
 * ad and then request the next one. Static counters and the static instance are shared by the
 * static ad handlers, which use instance to run the coroutines that resume audio and time after an
 * ad closes. Reward results reach other scene objects through PlayerPrefs flags and the
 * OnRewardedCompleted event.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GoogleMobileAdsDemoScript : MonoBehaviour {

	/// <summary>
	/// Upper bound for Random.Range in ShowInterstitial. The int overload excludes its maximum, so
	/// with a minimum of 0 the next gap is 0 to 3.
	/// </summary>
	static int InterstitialMaxNextAdShow = 4;
	/// <summary>
	/// Number of ShowInterstitial calls needed before an interstitial is actually shown. It is
	/// saved under "InterstitialNextAdShow" and reloaded in Start.
	/// </summary>
	static int InterstitialNextAdShow = 1;

	static string adInterstitialUnitId = string.Empty;
	static string adRewardedUnitId = string.Empty;

	private static GoogleMobileAdsDemoScript instance;

	public delegate void actionRewardedCompleted();
	public static event actionRewardedCompleted OnRewardedCompleted;

	public static bool adscheck;

	public static Canvas TryAgainAlert;

	public static GoogleMobileAdsDemoScript Instance
	{
		get {return instance;}
	}

	/// <summary>
	/// Lets RequestRewarded attach handlers to the shared RewardBasedVideoAd only once. Without it,
	/// each reload would add another set of handlers, and one reward would be counted several
	/// times.
	/// </summary>
	static bool FirstTimeRewardedListeners = true;

	void Awake()
	{
		// A second copy, such as one from reloading the scene that holds this object, destroys
		// itself so the first instance and its ad objects survive.
		if ((instance != null) && (instance!=this))
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
		DontDestroyOnLoad (gameObject);

		// GetInt returns 0 for a missing key, so this block runs until FirstTimeInstall is written
		// below. It seeds coins, unlocks and per-bus stat levels for indexes 0 to 3.
		if(PlayerPrefs.GetInt ("FirstTimeInstall")==0)
		{
			PlayerPrefs.SetInt ("HideFreeCoinSecond", 0);
			PlayerPrefs.SetInt ("unlockLevel",1);
			PlayerPrefs.SetInt ("GetCoins",200);
			PlayerPrefs.SetInt ("0BrakeLevel", 4);
			PlayerPrefs.SetInt ("1BrakeLevel", 3);
			PlayerPrefs.SetInt ("2BrakeLevel", 5);
			PlayerPrefs.SetInt ("3BrakeLevel", 4);
			PlayerPrefs.SetInt ("0SpeedLevel", 3);
			PlayerPrefs.SetInt ("1SpeedLevel", 3);
			PlayerPrefs.SetInt ("2SpeedLevel", 4);
			PlayerPrefs.SetInt ("3SpeedLevel", 4);
			PlayerPrefs.SetInt ("0SteeringLevel", 4);
			PlayerPrefs.SetInt ("1SteeringLevel", 3);
			PlayerPrefs.SetInt ("2SteeringLevel", 5);
			PlayerPrefs.SetInt ("3SteeringLevel", 4);
			PlayerPrefs.SetInt ("0UnLock", 1);
			PlayerPrefs.SetInt ("1UnLock", 0);
			PlayerPrefs.SetInt ("2UnLock", 0);
			PlayerPrefs.SetInt ("3UnLock", 0);
			PlayerPrefs.SetInt ("CarUnlock1", 4);
			PlayerPrefs.SetInt ("CarUnlock2", 10);
			PlayerPrefs.SetInt ("CarUnlock3", 14);
			PlayerPrefs.SetInt ("Total_Coin",500);

			for (int i = 0; i < 4; i++) 
			{
				PlayerPrefs.SetInt ("CarSpeedLevel"+i, 0);
				PlayerPrefs.SetInt ("CarBrakeLevel" + i, 0);
				PlayerPrefs.SetInt ("CarSteeringLevel" + i, 0);
			}
			// Any nonzero value stops the seeding on later launches.
			PlayerPrefs.SetInt ("FirstTimeInstall",12345);
		}
	}


	// Use this for initialization
	void Start () 
	{
		// Takes the first Canvas on this object or its children and uses it as the retry notice
		// shown when an interstitial was not ready.
		TryAgainAlert = GetComponentInChildren<Canvas> ();
		TryAgainAlert.enabled = false;
		PlayerPrefs.SetInt ("OneTimeSound", 0);

		// The field's current value is the default, so a fresh install starts with a count of 0
		// and a gap of 1.
		InterstitialAdCount = PlayerPrefs.GetInt ("InterstitialAdCount",InterstitialAdCount);

		InterstitialNextAdShow = PlayerPrefs.GetInt ("InterstitialNextAdShow", InterstitialNextAdShow);

		adInterstitialUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		adRewardedUnitId = "YOUR_REWARDED_AD_UNIT_ID";

		// The ad unit ids above must be set before RequestInterstitial and RequestRewarded read
		// them.
		RequestBanner ();
		RequestInterstitial ();
		RequestRewarded ();
	}

	void OnApplicationQuit()
	{
	}

	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");

	}

	public void MoreGames()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void ShowBannerAds()
	{
		// Requires Start to have run, because bannerView is created there.
		bannerView.Show ();
	}

	public void ShowBannerAdsTop()
	{
		// The top banner is created the first time it is shown, and later calls reuse it.
		if (bannerViewTop == null) RequestBannerTop ();
		bannerViewTop.Show ();
	}

	public void HideBannerAds()
	{
		bannerView.Hide ();
	}

	public void HideBannerTop()
	{
		if (bannerViewTop != null) bannerViewTop.Hide ();
	}

	public void Show_I()
	{
		// Pacing may skip the show, but a new request still replaces the interstitial field.
		ShowInterstitial ();
		RequestInterstitial ();
	}

	public void Show_R()
	{
		ShowRewarded ();
		RequestRewarded ();
	}



	private BannerView bannerView;
	private BannerView bannerViewTop;

	private void RequestBanner()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdOpening += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
		bannerView.LoadAd (createAdRequest ());
	}

	private void RequestBannerTop()
	{
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

		bannerViewTop = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Top);

		bannerViewTop.OnAdLoaded += HandleAdLoaded;
		bannerViewTop.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerViewTop.OnAdOpening += HandleAdOpened;
		bannerViewTop.OnAdClosed += HandleAdClosed;
		bannerViewTop.OnAdLeavingApplication += HandleAdLeftApplication;
		bannerViewTop.LoadAd (createAdRequest ());
	}



	/// <summary>
	/// Both banners use this builder, while the interstitial and rewarded requests use an empty
	/// one.
	/// </summary>
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder ()
			.AddTestDevice (AdRequest.TestDeviceSimulator)
			.AddTestDevice ("0123456789ABCDEF0123456789ABCDEF")
			.AddKeyword ("game")
			.SetGender (Gender.Male)
			.SetBirthday (new DateTime (1985, 1, 1))
			.TagForChildDirectedTreatment (false)
			.AddExtra ("color_bg", "9B30FF")
			.Build ();
	}

	#region Banner callback handlers

	public void HandleAdLoaded(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: "
			+ args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeftApplication event received");
	}

	#endregion



	static void RewardBasedVideo_OnAdLoaded (object sender, EventArgs e)
	{
		// A successful load resets the retry counter, so later failures get a fresh set of
		// retries.
		RewardedRequestsTry = 0;
	}

	static void RewardBasedVideo_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		// Retries at most twice in a row: failures 1 and 2 request again, and the third stops
		// until a successful load resets the count.
		RewardedRequestsTry++;
		if(RewardedRequestsTry < 3)
		{
			RequestRewarded();
		}
	}

	static int InterstitialAdCount;
	static int InterstitialRequestsTry;
	static int RewardedRequestsTry;
	/// <summary>
	/// Nothing here assigns it, so it stays 0 and serves as the lower bound of the pacing roll.
	/// </summary>
	static int InterstitialMinNextAdShow;

	// Interstitial

	static InterstitialAd interstitial;

	public static void RequestInterstitial()
	{
		// Each call creates a new InterstitialAd, and the handlers below are attached only to that
		// object.
		interstitial = new InterstitialAd(adInterstitialUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);

		interstitial.OnAdOpening += InterstitialAdOpening;
		interstitial.OnAdClosed += InterstitialAdClose;

		interstitial.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
		interstitial.OnAdLoaded += Interstitial_OnAdLoaded;
	}

	public static void ShowInterstitial()
	{
		// Counts every request to show, whether or not an ad appears, and saves it so pacing
		// survives restarts.
		InterstitialAdCount ++;
		PlayerPrefs.SetInt ("InterstitialAdCount",InterstitialAdCount);

		if(interstitial.IsLoaded())
		{
			// Example: with a gap of 2, the first call makes the count 1 and skips. The second
			// call makes it 2, shows the ad, resets the count to 0 and rolls a new gap from 0 to
			// 3.
			if(InterstitialAdCount >= InterstitialNextAdShow)
			{
				InterstitialAdCount = 0;
				InterstitialNextAdShow = UnityEngine.Random.Range(InterstitialMinNextAdShow, InterstitialMaxNextAdShow);
				PlayerPrefs.SetInt ("InterstitialNextAdShow", InterstitialNextAdShow);
				interstitial.Show();
			}
		}
		else
		{
			// When no ad is loaded, a fresh load starts. If the player came from free coins or a
			// continue, the retry canvas appears and both flags are overwritten so it shows once.
			RequestInterstitial();

			if(PlayerPrefs.GetInt("FreeCoinClick") == 1 || PlayerPrefs.GetInt("Continue") == 1)
			{
				TryAgainAlert.enabled = true;
				PlayerPrefs.SetInt("FreeCoinClick",123456);
				PlayerPrefs.SetInt("Continue",12345);
			}
		}
	}

	void ClickSound()
	{
		int sound = PlayerPrefs.GetInt ("sound1");
		// The button effect plays only when sound1 is not 1 and an object named forSound exists.
		if (sound != 1) {
			GameObject forSound = GameObject.Find ("forSound");

			if (forSound) {
				BGSound effect = forSound.GetComponent<BGSound> ();

				effect.BTEffect ();
			}
		}
	}

	public void TryAgainOkClick()
	{
		ClickSound ();
		TryAgainAlert.enabled = false;
	}

	static void Interstitial_OnAdLoaded (object sender, EventArgs e)
	{
		InterstitialRequestsTry = 0;
	}

	static void Interstitial_OnAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{
		InterstitialRequestsTry++;
		if(InterstitialRequestsTry < 3)
		{
			RequestInterstitial();
		}
	}

	static void InterstitialAdOpening(System.Object sender, EventArgs args)
	{
		//Pause the game
		AudioListener.pause = true;
		Time.timeScale = 0f;
	}

	static void InterstitialAdClose(System.Object sender, EventArgs args)
	{
		instance.StartCoroutine(InterstitialDone());
	}

	static IEnumerator InterstitialDone()
	{
		// Uses a realtime wait because timeScale is 0 at this point, and a scaled wait would not
		// advance.
		yield return new WaitForSecondsRealtime(1.0f);

		//Resume the game
		AudioListener.pause = false;
		Time.timeScale = 1;

		// Releases the finished ad before requesting a replacement.
		interstitial.Destroy();
		RequestInterstitial();
	}

	// Rewarded

	static RewardBasedVideoAd rewardBasedVideo;

	public static bool HasWatchedRewardedAds = false;

	public static void RequestRewarded()
	{
		if(FirstTimeRewardedListeners)
		{
			// The SDK provides a single shared rewarded object, so handlers attached here stay
			// across reloads.
			rewardBasedVideo = RewardBasedVideoAd.Instance;

			rewardBasedVideo.OnAdFailedToLoad += RewardBasedVideo_OnAdFailedToLoad;
			rewardBasedVideo.OnAdOpening += RewardedAdOpening;
			rewardBasedVideo.OnAdClosed += RewardedAdClose;
			rewardBasedVideo.OnAdRewarded += RewardedAdCompleted;

			rewardBasedVideo.OnAdLoaded += RewardBasedVideo_OnAdLoaded;
			rewardBasedVideo.OnAdRewarded += RewardBasedVideo_OnAdRewarded;

			FirstTimeRewardedListeners = false;
		}

		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, adRewardedUnitId);
	}

	private static void RewardBasedVideo_OnAdRewarded (object sender, Reward e)
	{
	}

	public static bool IsRewardedAdsAvailable()
	{
		return rewardBasedVideo.IsLoaded();
	}

	public static void ShowRewarded()
	{
		HasWatchedRewardedAds = true;
		// Resetting the interstitial count pushes the next interstitial back by a full gap after a
		// rewarded video.
		InterstitialAdCount = 0;
		rewardBasedVideo.Show();
	}

	static void RewardedAdOpening(object sender, EventArgs args)
	{
		AudioListener.pause = true;
	}

	static void RewardedAdClose(object sender, EventArgs args)
	{
		instance.StartCoroutine (RewardedDone());
	}

	static IEnumerator RewardedDone()
	{
		// A scaled wait works here because RewardedAdOpening pauses only audio and leaves
		// timeScale alone.
		yield return new WaitForSeconds(1.0f);

		AudioListener.pause = false;

		// Runs on every close, whether or not OnAdRewarded was raised.
		if (OnRewardedCompleted != null) OnRewardedCompleted ();

		RequestRewarded();
	}

	static void RewardedAdCompleted(object sender, Reward args)
	{
		//Give coins to player
		double coins = args.Amount;
		// Converts through the string form, so an amount such as 10 becomes 10, but a fractional
		// amount such as 2.5 throws a FormatException.
		int coinCount = int.Parse (coins.ToString ());

		PlayerPrefs.SetInt ("GetCoins", coinCount);
		PlayerPrefs.SetInt("FreeCoinClick",12345);

		// Only one branch uses the reward. VideoClick unlocks the bus stored in MyBus, Continue
		// resumes play, and otherwise the coins are added to Total_Coin. Each branch that uses a
		// flag overwrites it so it does not fire again.
		if (PlayerPrefs.GetInt ("VideoClick") == 1) 
		{
			// Builds a key such as "2UnLock" from the MyBus index, matching the keys seeded in
			// Awake.
			PlayerPrefs.SetInt (PlayerPrefs.GetInt ("MyBus") + "UnLock", 1);

			GameObject mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");

			if (mainCamera) {
				Choose_Bus chooseBus = mainCamera.GetComponent<Choose_Bus> ();

				if (chooseBus) {

					chooseBus.Bus_Select ();
				}
			}
			PlayerPrefs.SetInt ("VideoClick", 123456);

		} else if (PlayerPrefs.GetInt ("Continue") == 1)
		{
			GameObject mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");

			if (mainCamera) {
				Play_Area playArea = mainCamera.GetComponent<Play_Area> ();

				if (playArea) {

					playArea.Continue ();
				}
			}
			PlayerPrefs.SetInt ("Continue", 123456);
		} 
		else 
		{
			int totalCoin = PlayerPrefs.GetInt ("Total_Coin");

			totalCoin = totalCoin + coinCount;

			PlayerPrefs.SetInt ("Total_Coin", totalCoin);
		}
	}
}
