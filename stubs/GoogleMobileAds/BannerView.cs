// Plain stand-in for the ad network's Unity plug-in: it does no network work.
// A banner: LoadAd answers a frame later (loaded when there is an ad unit id, failed when it
// is empty); Show/Hide print and set whether it is visible. As in the plug-in, a banner is
// visible from the start unless hidden, and shows up once it has loaded.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdSize size;
        private readonly AdPosition position;
        private bool loaded;
        private bool visible = true;
        private bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            AdRequest.Answer("BannerView", adUnitId, request, () => destroyed, () =>
            {
                loaded = true;
                if (visible)
                    Debug.Log("BannerView " + adUnitId + ": showing a " + size.Describe() + " banner at " + position);
                if (OnAdLoaded != null)
                    OnAdLoaded(this, EventArgs.Empty);
            }, e =>
            {
                loaded = false;
                if (OnAdFailedToLoad != null)
                    OnAdFailedToLoad(this, e);
            });
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("BannerView " + adUnitId + ": no banner loaded, nothing to show");
                return;
            }
            visible = true;
            Debug.Log("BannerView " + adUnitId + ": showing a " + size.Describe() + " banner at " + position);
        }

        public void Hide()
        {
            visible = false;
            Debug.Log("BannerView " + adUnitId + ": hidden");
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
            visible = false;
            Debug.Log("BannerView " + adUnitId + ": destroyed");
        }
    }
}
