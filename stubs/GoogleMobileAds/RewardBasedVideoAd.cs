// Stand-in for the Google Mobile Ads SDK's RewardBasedVideoAd: loads at the next frame (fails while AD_NO_FILL is set); Show rewards AD_REWARD (default 200).
using System;
using System.Globalization;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<Reward> OnAdRewarded;

		bool loaded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Engine.Later(() =>
			{
				loaded = Environment.GetEnvironmentVariable("AD_NO_FILL") == null;
				if (!loaded)
				{
					Engine.Print("Ad: rewarded video failed to load");
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
					return;
				}
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			string amount = Environment.GetEnvironmentVariable("AD_REWARD");
			Reward reward = new Reward { Amount = amount == null ? 200 : double.Parse(amount, CultureInfo.InvariantCulture), Type = "coins" };
			Engine.Print("Ad: rewarded video shown");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, reward);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
