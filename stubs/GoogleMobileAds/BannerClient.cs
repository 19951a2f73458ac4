// Stand-in for the ad service's banner: it shows and contacts nothing, and logs each call.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	internal class BannerClient : IBannerClient
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) =>
			Debug.Log("banner: create " + adUnitId + " " + adSize.Width + "x" + adSize.Height + " " + position);

		/// <summary>
		/// Fetches nothing and raises no load event; the plugin reports success or failure.
		/// </summary>
		public void LoadAd(AdRequest request) => Debug.Log("banner: load");

		public void ShowBannerView() => Debug.Log("banner: show");
		public void HideBannerView() => Debug.Log("banner: hide");
		public void DestroyBannerView() => Debug.Log("banner: destroy");
	}
}
