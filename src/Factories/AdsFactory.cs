/*
 * Creates Google Mobile Ads objects: a standard banner anchored at the top and an interstitial.
 * Each starts loading at once from a shared request that registers test devices and the keyword
 * "game". Callers keep the returned objects, as MainMenuLoader does in GameState.
 */
using UnityEngine;
using GoogleMobileAds.Api;

namespace Factories
{
    public class AdsFactory : BaseFactory
    {
        public static BannerView RequestBannerGameOver()
        {
            var id = "YOUR_BANNER_AD_UNIT_ID";
			var bannerView = new BannerView(id, AdSize.Banner, AdPosition.Top);
			var request = CreateAdRequest();
			bannerView.LoadAd(request);
            return bannerView;
        }

        public static InterstitialAd RequestBannerExit()
        {
            var id = "YOUR_INTERSTITIAL_AD_UNIT_ID";
			var interstitial = new InterstitialAd(id);
			var request = CreateAdRequest();
			interstitial.LoadAd(request);
            return interstitial;
        }

		private static AdRequest CreateAdRequest()
		{
			return new AdRequest.Builder()
				.AddTestDevice(AdRequest.TestDeviceSimulator)
				.AddTestDevice("YOUR_TEST_DEVICE_ID")
				.AddKeyword("game")
				.Build();
		}
    }
}
