/// <summary>
/// Banner sizes and screen positions taken by the banner client's CreateBannerView, plus gender
/// values.
/// </summary>
public enum BannerSize
{
	Banner, MediumRectangle, IABBanner, Leaderboard, SmartBanner
}

namespace GoogleMobileAds.Api
{
	public enum AdPosition
  {
    Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight
  }

	public enum Gender
	{
		Unknown, Male, Female
	}
}
