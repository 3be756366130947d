// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), not the ads SDK: no ad is
// fetched or shown; a banner prints what it is asked, an interstitial keeps whether it is loaded
// and prints it, and one that is shown is closed at once, which raises OnAdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class BannerView
	{
		private readonly string sAdUnitId;

		public BannerView(string sAdUnitId, AdSize pSize, AdPosition ePosition)
		{
			this.sAdUnitId = sAdUnitId;
		}

		public void LoadAd(AdRequest pRequest)
		{
			Debug.Log("[Ads] banner " + sAdUnitId + " loaded");
		}

		public void Show()
		{
			Debug.Log("[Ads] banner shown");
		}

		public void Hide()
		{
			Debug.Log("[Ads] banner hidden");
		}
	}

	public class InterstitialAd
	{
		private readonly string sAdUnitId;
		private bool bLoaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string sAdUnitId)
		{
			this.sAdUnitId = sAdUnitId;
		}

		public void LoadAd(AdRequest pRequest)
		{
			bLoaded = true;
			Debug.Log("[Ads] interstitial " + sAdUnitId + " loaded");
		}

		public bool IsLoaded()
		{
			return bLoaded;
		}

		/// <summary>
		/// Shows once per load, and is closed at once.
		/// </summary>
		public void Show()
		{
			if (!bLoaded)
				return;
			bLoaded = false;
			Debug.Log("[Ads] interstitial shown");
			if (OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}
	}
}
