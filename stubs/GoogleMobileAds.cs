// Stand-in for the ad SDK's class: empty, as no ad service runs here.
namespace GoogleMobileAds.Api {
	public class CustomNativeTemplateAd {
	}
}
