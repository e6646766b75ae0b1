// Plain stand-in for the ad network's Unity plug-in: it does no network work.
// What the ad events carry.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
    }
}
