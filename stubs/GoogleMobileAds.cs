// Stand-in for the mobile ad service (GoogleMobileAds.Api): no network and no ads; it keeps what
// was requested and whether the banner is shown.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public List<string> TestDevices { get; } = new List<string>();

		public List<string> Keywords { get; } = new List<string>();

		public class Builder
		{
			private readonly AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId)
			{
				request.TestDevices.Add(deviceId);
				return this;
			}

			public Builder AddKeyword(string keyword)
			{
				request.Keywords.Add(keyword);
				return this;
			}

			public AdRequest Build()
			{
				return request;
			}
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			AdUnitId = adUnitId;
		}

		public string AdUnitId { get; private set; }

		public AdRequest Request { get; private set; }

		public bool Visible { get; private set; }

		/// <summary>
		/// A loaded banner shows at once, until it is hidden.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			Request = request;
			Visible = true;
		}

		public void Show()
		{
			Visible = true;
		}

		public void Hide()
		{
			Visible = false;
		}
	}

	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId)
		{
			AdUnitId = adUnitId;
		}

		public string AdUnitId { get; private set; }

		public AdRequest Request { get; private set; }

		public void LoadAd(AdRequest request)
		{
			Request = request;
		}
	}
}
