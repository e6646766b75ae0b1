// Plain stand-in for the ad network's Unity plug-in: it does no network work.
// The rewarded video, one for the whole app: LoadAd answers a frame later (loaded when there
// is an ad unit id, failed when it is empty). Show on a loaded video opens and starts it a
// frame later; the frame after, it rewards the user and closes, and is no longer loaded.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;

        static RewardBasedVideoAd()
        {
            Engine.Resetting += () => instance = null;
        }

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                    instance = new RewardBasedVideoAd();
                return instance;
            }
        }

        private string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            AdRequest.Answer("RewardBasedVideoAd", adUnitId, request, () => false, () =>
            {
                this.adUnitId = adUnitId;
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
                Debug.Log("RewardBasedVideoAd: no video loaded, nothing to show");
                return;
            }
            Debug.Log("RewardBasedVideoAd " + adUnitId + ": showing a rewarded video");
            Engine.Defer(() =>
            {
                if (OnAdOpening != null)
                    OnAdOpening(this, EventArgs.Empty);
                if (OnAdStarted != null)
                    OnAdStarted(this, EventArgs.Empty);
                Engine.Defer(() =>
                {
                    Reward reward = new Reward { Type = "Reward" };
                    Debug.Log("RewardBasedVideoAd " + adUnitId + ": watched to the end, reward " + reward.Type);
                    if (OnAdRewarded != null)
                        OnAdRewarded(this, reward);
                    loaded = false;
                    Debug.Log("RewardBasedVideoAd " + adUnitId + ": closed");
                    if (OnAdClosed != null)
                        OnAdClosed(this, EventArgs.Empty);
                });
            });
        }
    }
}
