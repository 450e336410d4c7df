// Stand-in for the Google Mobile Ads SDK's BannerView: loads at once and prints when shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request)
		{
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show()
		{
			Engine.Print("Ad: banner shown");
		}

		public void Hide() { }
	}
}
