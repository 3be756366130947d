/*
 * Shows Google Mobile Ads: one banner at the top of the screen and one interstitial that is
 * reloaded after each close. Start must run before the other methods, because it creates both ads
 * and the shared request that they load with. The banner loads hidden and ShowTitleBanner switches
 * it on or off.
 */
using UnityEngine;

public class SAdMobMng : MBelvotecLibrary.HSingleton<SAdMobMng> 
{
    GoogleMobileAds.Api.InterstitialAd pResultInterstitial;
    GoogleMobileAds.Api.BannerView pTitleBannerView;

    string sInterstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    string sBannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";

    GoogleMobileAds.Api.AdRequest pAdrequest;
    bool bisopen = false;
    void Start () 
    {
        pAdrequest = new GoogleMobileAds.Api.AdRequest.Builder().Build();

        pTitleBannerView = new GoogleMobileAds.Api.BannerView(sBannerAdUnitId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Top);
        pTitleBannerView.LoadAd(pAdrequest);
        // The banner is loaded here but kept hidden until ShowTitleBanner(true) is called.
        pTitleBannerView.Hide();

        pResultInterstitial = new GoogleMobileAds.Api.InterstitialAd(sInterstitialAdUnitId);
        // The close handler is attached before the first load, so every close starts a reload.
        pResultInterstitial.OnAdClosed += ResultInterstitialClose;
        pResultInterstitial.LoadAd(pAdrequest);

    }

    public void ShowTitleBanner(bool bShow)
    {
        if (bShow) pTitleBannerView.Show();
        else pTitleBannerView.Hide();
    }

    public void ShowResultInterstitial()
    {
        // If no ad has loaded yet, this call does nothing and nothing is queued.
        if (pResultInterstitial.IsLoaded()) pResultInterstitial.Show();
    }

    public void ResultInterstitialClose(object sender, System.EventArgs args)
    {
        // A fresh request reloads the interstitial so that a later ShowResultInterstitial can show
        // it.
        pAdrequest = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        pResultInterstitial.LoadAd(pAdrequest);
    }
}
