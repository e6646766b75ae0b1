// Plain stand-in for the ad network's Unity plug-in: it does no network work.
// An interstitial: LoadAd answers a frame later (loaded when there is an ad unit id, failed
// when it is empty). Show on a loaded ad opens it a frame later and closes it the frame after,
// after which it is no longer loaded. An interstitial object serves one load.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;
        private bool destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            AdRequest.Answer("InterstitialAd", adUnitId, request, () => destroyed, () =>
            {
                loaded = true;
                if (OnAdLoaded != null)
                    OnAdLoaded(this, EventArgs.Empty);
            }, e =>
            {
                loaded = false;
                if (OnAdFailedToLoad != null)
                    OnAdFailedToLoad(this, e);
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("InterstitialAd " + adUnitId + ": no ad loaded, nothing to show");
                return;
            }
            Debug.Log("InterstitialAd " + adUnitId + ": showing a full-screen ad");
            Engine.Defer(() =>
            {
                if (destroyed)
                    return;
                if (OnAdOpening != null)
                    OnAdOpening(this, EventArgs.Empty);
                Engine.Defer(() =>
                {
                    if (destroyed)
                        return;
                    loaded = false;
                    Debug.Log("InterstitialAd " + adUnitId + ": closed");
                    if (OnAdClosed != null)
                        OnAdClosed(this, EventArgs.Empty);
                });
            });
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
