// Stand-in for the pieces of the Google Mobile Ads plug-in that src/ names but does not hold:
// AdRequest, and one client for banners and one for interstitials. The clients keep the state that
// their calls set and print a line per call; they show no ad and reach no network.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }
}

namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	internal class BannerViewClient : IGoogleMobileAdsBannerClient
	{
		internal string state;

		void Set (string value)
		{
			state = value;
			Console.WriteLine ("ad: banner " + value);
		}

		public void CreateBannerView (string adUnitId, BannerSize adSize, AdPosition position) { Set ("created"); }
		public void LoadAd (AdRequest request) { Set ("loaded"); }
		public void ShowBannerView () { Set ("shown"); }
		public void HideBannerView () { Set ("hidden"); }
		public void DestroyBannerView () { Set ("destroyed"); }
	}

	internal class InterstitialAdClient : IGoogleMobileAdsInterstitialClient
	{
		internal string state;
		string adUnitId;

		void Set (string value)
		{
			state = value;
			Console.WriteLine ("ad: interstitial " + adUnitId + " " + value);
		}

		public void CreateInterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
			Set ("created");
		}

		public void LoadAd (AdRequest request) { Set ("loaded"); }
		public bool IsLoaded () { return state == "loaded"; }
		public void ShowInterstitial () { Set ("shown"); }
		public void DestroyInterstitial () { Set ("destroyed"); }
		public void SetInAppPurchaseParams (IInAppPurchaseListener listener, string androidPublicKey) { }
	}
}
