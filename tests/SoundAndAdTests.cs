/*
 * Checks the sound and ad objects that live across scenes, the pacing of interstitial ads and ads
 * that fail to load. Tests that need a changed pref or AD_NO_FILL set it first and then call
 * Game.Boot(prefs) so the new start reads it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundAndAdTests : Play
{
	[Fact]
	public void OneSoundAndOneAdObjectLiveAcrossScenesClicksSoundUnlessOffAndTheHornPlays()
	{
		Do("click Play_click", "click Back_Click", "wait 1");
		// Going to Choose_Bus and back still leaves exactly one of each object.
		Assert.Equal((1, 1), (Engine.Objects.Count(o => o.name == "forSound"), Engine.Objects.Count(o => o.name == "Mobile_AD")));
		Assert.Equal("playing", this["music"]);
		Do("click SettingClick");
		Assert.Equal("BTSound", this["sounds playing"]);
		Do("click musicOnOff", "wait 1", "click SettingClick");
		Assert.Equal("", this["sounds playing"]);
		Do("click HornPlay");
		Assert.Equal("Horn", this["sounds playing"]);
		Do("click HornStop");
		Assert.Equal("", this["sounds playing"]);
	}

	[Fact]
	public void InterstitialsKeepTheirPacingPauseTheGameAndAreRequestedAgain()
	{
		PlayerPrefs.SetInt("InterstitialNextAdShow", 3);
		Game.Boot(prefs);
		Do("click Show_I", "click Show_I");
		Assert.DoesNotContain("Ad: interstitial shown", Engine.Log);
		Do("click Show_I");
		Assert.Contains("Ad: interstitial shown", Engine.Log);
		Assert.Equal(("true", "0"), (this["audio paused"], this["timescale"]));
		Do("wait 1.1");
		Assert.Equal(("false", "1"), (this["audio paused"], this["timescale"]));
		// The counter written after a show lies between 0 and 3, and the next click is expected to
		// show an ad only if it is 1 or less.
		int next = PlayerPrefs.GetInt("InterstitialNextAdShow");
		Assert.InRange(next, 0, 3);
		Do("click Show_I");
		Assert.Equal(next <= 1 ? 2 : 1, Engine.Log.Count(l => l == "Ad: interstitial shown"));
	}

	[Fact]
	public void FailedLoadsAreTriedThreeTimesAndAnAdNotReadyOpensTheTryAgainAlert()
	{
		Environment.SetEnvironmentVariable("AD_NO_FILL", "1");
		Game.Boot(prefs);
		Do("wait 1");
		// With AD_NO_FILL set, every load fails, and each kind of ad is tried three times within a
		// second.
		Assert.Equal(3, Engine.Log.Count(l => l == "Ad: interstitial failed to load"));
		Assert.Equal(3, Engine.Log.Count(l => l == "Ad: rewarded video failed to load"));
		Online();
		// Online avoids the no-internet alert, so the unloaded video opens the try-again alert and
		// no coins are added.
		Do("click WatchVideoClick", "wait 0.1", "click Show_I");
		Assert.Contains("canvas: TryAgainAlert", Show());
		Assert.Equal("500", this["coins"]);
		Do("click TryAgainOkClick");
		Assert.DoesNotContain("canvas: TryAgainAlert", Show());
	}
}
