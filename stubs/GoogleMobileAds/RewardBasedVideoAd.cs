// Stand-in for the Google Mobile Ads SDK's RewardBasedVideoAd: Show opens it, rewards AD_REWARD (200 unless set) and closes it at once.
using System;
using System.Globalization;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd : FullScreenAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<Reward> OnAdRewarded;

		protected override string Kind => "rewarded video";

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Load();
		}

		public void Show()
		{
			if (!Open())
				return;
			string amount = Environment.GetEnvironmentVariable("AD_REWARD");
			OnAdRewarded?.Invoke(this, new Reward { Amount = amount == null ? 200 : double.Parse(amount, CultureInfo.InvariantCulture), Type = "coins" });
			Close();
		}
	}
}
