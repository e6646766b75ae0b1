/*
 * Receiver for rewarded ad events. AdManager_Template implements it, and each method raises the
 * matching static event.
 */
using System;
using GoogleMobileAds.Api;

public interface IRecieveRewardedCallbacks
{
    void RewardedClosed(object o, EventArgs a);
    void RewardedFailedToLoad(object o, AdFailedToLoadEventArgs a);
    void RewardedLeavingApp(object o, EventArgs a);
    void RewardedLoaded(object o, EventArgs a);
    void RewardedOpening(object o, EventArgs a);
    void RewardedCompleted(object o, Reward r);
    void RewardedStarted(object o, EventArgs a);
}
