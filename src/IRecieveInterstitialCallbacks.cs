/*
 * Five interstitial events, each method matching the EventHandler signature so it can be
 * subscribed directly.
 */
using System;

public interface IRecieveInterstitialCallbacks
{
    void InterstitialLoaded(object o, EventArgs a);
    void InterstitialFailedToLoad(object o, EventArgs a);
    void InterstitialOpening(object o, EventArgs a);
    void InterstitialClosed(object o, EventArgs a);
    void InterstitialLeavingApp(object o, EventArgs a);
}
