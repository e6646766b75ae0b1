// Plain stand-in for the ad network's Unity plug-in: it does no network work.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("MobileAds: initialized with app id " + appId);
        }
    }
}
