/*
 * Builds one banner client and two interstitial clients when the component wakes and starts
 * loading all three at once, then routes show and hide calls and link opening through public
 * methods. Awake publishes the component as instance and reads the ad unit IDs, so the IDs must be
 * set beforehand.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Holds the banner, interstitial and video ad clients and opens the game's links; the scene's
/// scripts reach it through instance.
/// </summary>
public class AdCaller : MonoBehaviour {

	/// <summary>
	/// Set in Awake and null until then; a later AdCaller waking replaces it.
	/// </summary>
	public static AdCaller instance;

	public string bannerId;
	public string interstitialId;
	public string videoId;

	public string moreGamesURL;
	public string rateUsURL;
	public string gmailURL;
	public string facebookURL;
	public string twitterURL;

	private IGoogleMobileAdsBannerClient banner;
	private IGoogleMobileAdsInterstitialClient interstitial;
	/// <summary>
	/// Same client type as interstitial; only the ad unit ID passed in Awake differs.
	/// </summary>
	private IGoogleMobileAdsInterstitialClient video;

	void Awake () {
		instance = this;
		banner = new BannerViewClient ();
		banner.CreateBannerView (bannerId, BannerSize.SmartBanner, AdPosition.Bottom);
		banner.LoadAd (new AdRequest ());
		interstitial = CreateInterstitial (interstitialId);
		video = CreateInterstitial (videoId);
	}

	/// <summary>
	/// Creation has to come before LoadAd, so each client is created and starts loading in this
	/// order.
	/// </summary>
	IGoogleMobileAdsInterstitialClient CreateInterstitial(string adUnitId)
	{
		IGoogleMobileAdsInterstitialClient client = new InterstitialAdClient ();
		client.CreateInterstitialAd (adUnitId);
		client.LoadAd (new AdRequest ());
		return client;
	}

	void Show(IGoogleMobileAdsInterstitialClient client)
	{
		// An ad shows only once loaded, and the next one is loaded straight after.
		if (client.IsLoaded ()) {
			client.ShowInterstitial ();
			client.LoadAd (new AdRequest ());
		}
	}

	public void ShowBanner()
	{
		// Relies on Awake having created banner, which is null before.
		banner.ShowBannerView ();
	}

	public void HideBanner()
	{
		banner.HideBannerView ();
	}

	public void ShowInterestitial()
	{
		Show (interstitial);
	}

	public void ShowVideoAd()
	{
		Show (video);
	}

	public void MoreGames()
	{
		Application.OpenURL (moreGamesURL);
	}

	public void RateUsRUL()
	{
		Application.OpenURL (rateUsURL);
	}

	public void Gmail()
	{
		Application.OpenURL (gmailURL);
	}

	public void FaceBook()
	{
		Application.OpenURL (facebookURL);
	}

	public void Twitter()
	{
		Application.OpenURL (twitterURL);
	}
}
