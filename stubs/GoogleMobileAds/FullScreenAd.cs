// Stand-in for what the Google Mobile Ads SDK's full-screen ads share: a load answers at the next frame (and fails
// while AD_NO_FILL is set); showing a loaded ad prints a line, opens it and leaves it unloaded.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public abstract class FullScreenAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		bool loaded;
		protected abstract string Kind { get; }

		public bool IsLoaded()
		{
			return loaded;
		}

		protected void Load()
		{
			Engine.Later(() =>
			{
				loaded = Environment.GetEnvironmentVariable("AD_NO_FILL") == null;
				if (!loaded)
				{
					Engine.Print("Ad: " + Kind + " failed to load");
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
					return;
				}
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		protected bool Open()
		{
			if (!loaded)
				return false;
			loaded = false;
			Engine.Print("Ad: " + Kind + " shown");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			return true;
		}

		protected void Close()
		{
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
