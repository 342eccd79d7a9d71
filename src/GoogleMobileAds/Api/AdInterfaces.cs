namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Extra parameters for ad in-app purchase processing.
	/// </summary>
	public interface IInAppPurchaseHandler
	{
		/// <summary>
		/// Called after the ad is closed and IPurchaseResult.FinishPurchase()
		/// is called.
		/// </summary>
		/// <param name="result">purchase result</param>
		void OnInAppPurchaseFinished(IInAppPurchaseResult result);

		/// <summary>
		/// Query whether given purchase is valid, return true to go ahead with
		/// the purchase result.
		/// </summary>
		bool IsValidPurchase(string sku);

		/// <summary>
		/// Key the ads client uses for Android purchases; it is passed on through
		/// SetInAppPurchaseParams.
		/// </summary>
		string AndroidPublicKey { get; }
	}

	/// <summary>
	/// Contains parameters for ad in-app purchase processing result.
	/// </summary>
	public interface IInAppPurchaseResult
	{
		/// <summary>
		/// Call this when the purchase and optional corresponding actions
		/// is done.
		/// </summary>
		void FinishPurchase();

		/// <summary>
		/// Android SKU
		/// </summary>
		string ProductId { get; }
	}

}
namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	/// <summary>
	/// Forwards native ad events to the managed side, one method for each event.
	/// </summary>
	internal interface IAdListener
	{
		void FireAdLoaded();

		void FireAdFailedToLoad(string message);

		void FireAdOpened();

		/// <summary>
		/// Sent before the ad has closed, as distinct from FireAdClosed.
		/// </summary>
		void FireAdClosing();

		void FireAdClosed();

		void FireAdLeftApplication();
	}

	/// <summary>
	/// Platform client for a banner; CreateBannerView must come before LoadAd, Show or Hide.
	/// </summary>
	internal interface IGoogleMobileAdsBannerClient
	{
		void CreateBannerView(string adUnitId, BannerSize adSize,
            AdPosition position);

		void LoadAd(AdRequest request);

		void ShowBannerView();

		void HideBannerView();

		void DestroyBannerView();
	}

	internal interface IGoogleMobileAdsInterstitialClient
	{
		void CreateInterstitialAd(string adUnitId);
	
		void LoadAd(AdRequest request);

		/// <summary>
		/// Call ShowInterstitial only after this returns true.
		/// </summary>
		bool IsLoaded();
	
		void ShowInterstitial();
	
		void DestroyInterstitial();

		/// <summary>
		/// Connects the interstitial to purchase callbacks through the listener and Android key.
		/// </summary>
		void SetInAppPurchaseParams(IInAppPurchaseListener listener,
                                    string androidPublicKey);
	}

	internal interface IInAppPurchaseListener
	{
		void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

		/// <summary>
		/// The return value decides whether the purchase result is used.
		/// </summary>
		bool FireIsValidPurchase(string sku);
	}
}
