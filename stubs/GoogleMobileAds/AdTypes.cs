// Stand-in for the Google Mobile Ads SDK's small types: AdSize, AdPosition, AdFailedToLoadEventArgs, Reward.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public double Amount;
		public string Type;
	}
}
