// Stand-in for the Google Mobile Ads SDK's InterstitialAd: Show opens and closes it at once.
namespace GoogleMobileAds.Api
{
	public class InterstitialAd : FullScreenAd
	{
		protected override string Kind => "interstitial";

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			Load();
		}

		public void Show()
		{
			if (Open())
				Close();
		}

		public void Destroy() { }
	}
}
