// Stand-in for the ad plugin's request and event types: only what the game's ad code names.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public int Width { get; }
		public int Height { get; }
		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
