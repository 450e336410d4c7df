/*
 * Checks the Splash, Choose_Bus and Choose_Level menus and the prefs they save, driven by clicks,
 * key presses and waits and read from the lines that show prints. Each test starts at Splash with
 * a fresh prefs file from Play's constructor. Calling Game.Boot(prefs) again stands for the next
 * start of the game, so a value that survives it was saved. Only Online() gives WWW an address;
 * otherwise Play's constructor leaves it cleared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void FirstStartSeedsProgressShowsTheBannerAndTheNextStartKeepsWhatWasSaved()
	{
		// A first start writes 500 coins, a 200 reward and level 1, with music playing; the banner
		// appears only after 0.1 s of game time.
		Assert.Equal(("500", "200", "1", "0", "playing"), (this["CoinBox"], this["reward"], this["Level_NoText"], this["sound1"], this["music"]));
		Assert.DoesNotContain("Ad: banner shown", Engine.Log);
		Do("wait 0.1");
		Assert.Contains("Ad: banner shown", Engine.Log);
		Do("click ShowBannerAdsTop", "click HideBannerTop");
		// Showing the banner again after hiding it logs a second banner line.
		Assert.Equal(2, Engine.Log.Count(l => l == "Ad: banner shown"));
		Assert.DoesNotContain(Engine.Log, l => l.Contains("Exception: "));
		// The brake upgrade spends 300 of the 500 coins, and the 200 that remains is still there
		// after the reboot.
		Do("click Play_click", "click BrakePlusClick", "click UpgradeYesClick");
		Game.Boot(prefs);
		Assert.Equal(("200", "playing"), (this["CoinBox"], this["music"]));
	}

	[Fact]
	public void ChosenControlsAreRememberedShownOnBothMenusAndUsedInTheGame()
	{
		// Picking steering opens the controller alert and stores controller 2.
		Do("click SettingClick", "click Steering_Click");
		Assert.Contains("canvas: ControllerAlert", Show());
		Assert.Equal(("SteeringOn", "ArrowOff", "2"), (this["SterringImg"], this["ArrowImg"], this["controller"]));
		Do("click CloseSettingClick", "click Play_click", "click Play_Click", "click SettingClick", "click Tilt_Click");
		Assert.Equal(("TiltOn", "SteeringOff"), (this["TiltImg"], this["SterringImg"]));
		// The tilt choice made on Choose_Level's settings is still shown after two back clicks to
		// Splash, and the level started afterwards uses the tilt panel.
		Do("click Back_Click", "click Back_Click", "click SettingClick");
		Assert.Equal("TiltOn", this["TiltImg"]);
		StartLevel();
		Assert.Equal("TiltControl", this["control panel"]);
	}

	[Fact]
	public void MusicGoesOffAndOnFromEitherMenuAndStaysOffOnTheNextStart()
	{
		Do("click musicOnOff");
		// Here sound1 reads 1 with music off and 0 with music on.
		Assert.Equal(("stopped", "SoundOff", "1"), (this["music"], this["SoundImg"], this["sound1"]));
		Game.Boot(prefs);
		Assert.Equal(("stopped", "SoundOff"), (this["music"], this["SoundImg"]));
		Do("click Play_click", "click Play_Click", "click musicOnOff");
		Assert.Equal(("playing", "SoundOn", "0"), (this["music"], this["SoundImg"], this["sound1"]));
	}

	[Fact]
	public void ExitDialogClosesOnNoOpensTheLinksAndQuitsOnYes()
	{
		Do("key Escape");
		Assert.Contains("canvas: ExitAlert", Show());
		Do("click No_Exit");
		Assert.DoesNotContain("canvas: ExitAlert", Show());
		Do("click Rate_Us", "click More_Game", "click PrivacyPolicyClick");
		// Rate, more games and privacy each log one OpenURL line.
		Assert.Equal(3, Engine.Log.Count(l => l.StartsWith("OpenURL: ")));
		Do("click Yes_Exit");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void FacebookAlertOpensAndAPressClosesIt()
	{
		Do("click FaceBookClick");
		Assert.Equal("FacebookOpen", this["FaceBookAlert animation"]);
		Do("press");
		Assert.Equal("FacebookClose", this["FaceBookAlert animation"]);
	}

	[Fact]
	public void FreeCoinsWithoutAConnectionOpenTheNoInternetAlert()
	{
		// With no WWW address set, watching the video ends in the no-internet alert and the 500
		// coins stay.
		Do("click FreeCoinAddClick");
		Assert.Equal("200", this["FreeCoinAlertText"]);
		Do("click WatchVideoClick", "wait 0.1");
		Assert.Contains("canvas: NoInternetAlert", Show());
		Do("click NoInternetOkClick");
		Assert.DoesNotContain("canvas: NoInternetAlert", Show());
		Assert.Equal(("500", "interactable"), (this["coins"], this["FreeCoinB"]));
	}

	[Fact]
	public void FreeCoinsOnlineAddTheRewardAndLockTheButtonOnEveryMenuFor30Seconds()
	{
		// The loopback server answers ok, so the 200 reward is paid (500 becomes 700) and the
		// button locks for 30 s. After 10 s on Splash and 5 s on Choose_Bus, 00:15 is left; 15 s
		// more on Choose_Level unlocks the button and removes the time line, so the lookup gives
		// null.
		Online();
		Do("click WatchVideoClick", "wait 0.1");
		Assert.Equal(("700", "locked", "00:30"), (this["coins"], this["FreeCoinB"], this["TimeText"]));
		Do("wait 10", "click Play_click", "wait 5");
		Assert.Equal(("locked", "00:15"), (this["FreeCoinB"], this["TimeText"]));
		Do("click Play_Click", "wait 15");
		Assert.Equal(("interactable", null), (this["FreeCoinB"], this["TimeText"]));
		Assert.DoesNotContain(Engine.Log, l => l.Contains("Exception: "));
	}

	[Fact]
	public void MenusLeadToTheGameOnlyForAnUnlockedBusAndBack()
	{
		// Play_click leads from Splash to Choose_Bus, and Play_Click leads from Choose_Bus to
		// Choose_Level; the two names differ only in case.
		Do("click Play_click");
		Assert.Equal("Choose_Bus", this["scene"]);
		Do("click Back_Click");
		Assert.Equal("Splash", this["scene"]);
		// Forword selects the locked Bus1, so Play_Click stays on Choose_Bus; after Backword
		// returns to Bus0, it goes on.
		Do("click Play_click", "click Forword", "click Play_Click");
		Assert.Equal("Choose_Bus", this["scene"]);
		Do("click Backword", "click Play_Click");
		Assert.Equal("Choose_Level", this["scene"]);
		Do("click Back_Click");
		Assert.Equal("Choose_Bus", this["scene"]);
		Do("click Play_Click", "click LevelClick 1", "click StartClick");
		Assert.Equal("Loading", this["scene"]);
	}

	[Fact]
	public void BusChoiceCyclesAndALockedBusShowsTheLockWithUpgradesDisabled()
	{
		Do("click Play_click");
		// Bus0 starts at speed level 0, with upgrade prices of 500 for speed, 300 for brake and
		// 400 for steering.
		Assert.Equal(("Bus0", "Level 0", "500", "300", "400", "interactable"), (this["bus"], this["SpeedLevelText"], this["SpeedCoinText"], this["BreakCoinText"], this["SteeringCoinText"], this["BrakePlus"]));
		Do("click Forword");
		Assert.Equal(("Bus1", "shown", "locked"), (this["bus"], this["unlockall"], this["BrakePlus"]));
		Assert.Contains("canvas: LockAlert", Show());
		// From Bus1, two Backword clicks give Bus0 and then Bus3, so the choice wraps around.
		Do("click Backword", "click Backword");
		Assert.Equal("Bus3", this["bus"]);
	}

	[Fact]
	public void AnUpgradePaysRaisesLevelPriceAndStatThenTooFewCoinsOpenTheAlert()
	{
		Do("click Play_click", "click BrakePlusClick");
		// Brake at level 0 costs 300: 500 - 300 leaves 200, brake goes to level 1, its next price
		// to 600 and the bus brake to 0.12. Since 600 is more than 200, the second try opens the
		// not-enough alert and changes nothing.
		Assert.Equal(("Brake : ", "300"), (this["DetailUpgradeText"], this["CoinUpgradeText"]));
		Do("click UpgradeYesClick");
		Assert.Equal(("200", "Level 1", "600", "0.12"), (this["coins"], this["BreakLevelText"], this["BreakCoinText"], this["bus brake"]));
		Do("click BrakePlusClick", "click UpgradeYesClick");
		Assert.Contains("canvas: NotEnoughCoinAlert", Show());
		Assert.Equal(("200", "Level 1"), (this["coins"], this["BreakLevelText"]));
	}

	[Fact]
	public void AnUpgradeToTheLimitShowsMaxAndAtTheLimitNothingIsPaid()
	{
		// With 5000 coins and speed at level 2, the upgrade costs 1500 and leaves 3500; level 3
		// shows Max., after which the plus button opens no alert and the direct upgrade takes no
		// coins.
		PlayerPrefs.SetInt("Total_Coin", 5000);
		PlayerPrefs.SetInt("CarSpeedLevel0", 2);
		Do("click Play_click", "click SpeedPlusClick", "click UpgradeYesClick");
		Assert.Equal(("3500", "Max."), (this["coins"], this["SpeedLevelText"]));
		Do("click SpeedPlusClick");
		Assert.DoesNotContain("canvas: UpgradeAlert", Show());
		Do("click UpgradeSpeedClick");
		Assert.Equal("3500", this["coins"]);
	}

	[Fact]
	public void ABusUnlocksByVideoOnlyPastItsLevel()
	{
		// Bus1's video unlock is refused until level 4 is cleared; with unlockLevel 5 the video
		// unlocks it after 1.1 s, hides the unlock-all offer and leaves the 500 coins.
		Do("click Play_click", "click Forword", "click Watch_Video");
		Assert.Equal("4", this["ClearLevelText"]);
		Do("click CloseCarMsg");
		PlayerPrefs.SetInt("unlockLevel", 5);
		Do("click Watch_Video", "wait 1.1");
		Assert.Equal(("true", "hidden", "500"), (this["bus unlocked"], this["unlockall"], this["coins"]));
		Assert.DoesNotContain("canvas: LockAlert", Show());
	}

	[Fact]
	public void APurchaseTheStoreRefusesLeavesTheBusesLocked()
	{
		// The store refuses both purchases and logs them as unpaid; Bus1 stays locked, and so does
		// the next bus.
		Do("click Play_click", "click Forword", "click UnlockCarClick", "click UnlockAllCarClick");
		Assert.Equal(("false", "shown"), (this["bus unlocked"], this["unlockall"]));
		Assert.Contains("Store: buy bus1 unpaid", Engine.Log);
		Do("click Forword");
		Assert.Equal("false", this["bus unlocked"]);
	}

	[Fact]
	public void LevelTilesOpenUpToTheOpenLevelAndAnOpenTileShowsItsTask()
	{
		Do("click Play_click", "click Play_Click");
		// Only level 1 is open, with no star; clicking locked level 2 opens no task alert, while
		// level 1 shows a 02:00 limit.
		Assert.Equal(("Unlocked", "Locked", "StarOff"), (this["Lock1"], this["Lock2"], this["Star1"]));
		Do("click LevelClick 2");
		Assert.DoesNotContain("canvas: TaskAlert", Show());
		Do("click LevelClick 1");
		Assert.Equal(("02:00", "TaskOpen", "1"), (this["IntimeText"], this["TaskAlert animation"], this["Level"]));
		Do("click CancleClick");
		Assert.Equal("TaskClose", this["TaskAlert animation"]);
	}
}
