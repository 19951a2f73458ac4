using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Shows a banner at the bottom of a world through the plugin's banner client; unload() releases
/// it before the world changes.
/// </summary>
public class ADS : MonoBehaviour {
	public string adUnitId;

	private IBannerClient banner;

	// Use this for initialization
	void Start () {
		banner = new BannerClient();
		banner.CreateBannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd(new AdRequest());
	}

	public void unload(){
		if (banner != null) {
			banner.DestroyBannerView();
			banner = null;
		}
	}
}
