// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), not the ads SDK: no ad is
// fetched or shown; a banner and an interstitial keep their state and print it, and an
// interstitial that is shown is closed at once, which raises OnAdClosed.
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

		public bool bLoaded { get; private set; }
		public bool bVisible { get; private set; }

		public BannerView(string sAdUnitId, AdSize pSize, AdPosition ePosition)
		{
			this.sAdUnitId = sAdUnitId;
		}

		/// <summary>
		/// A loaded banner shows until it is hidden.
		/// </summary>
		public void LoadAd(AdRequest pRequest)
		{
			bLoaded = true;
			bVisible = true;
			Debug.Log("[Ads] banner " + sAdUnitId + " loaded");
		}

		public void Show()
		{
			bVisible = true;
			Debug.Log("[Ads] banner shown");
		}

		public void Hide()
		{
			bVisible = false;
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
