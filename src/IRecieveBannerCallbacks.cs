/*
 * Contract for five banner events, each method shaped like an EventHandler taking a sender and
 * EventArgs.
 */
using System;

public interface IRecieveBannerCallbacks
{
    void BannerLoaded(object o, EventArgs a);
    void BannerFailedToLoad(object o, EventArgs a);
    void BannerOpening(object o, EventArgs a);
    void BannerClosed(object o, EventArgs a);
    void BannerLeavingApp(object o, EventArgs a);
}
