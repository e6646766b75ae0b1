// Plain stand-in for the ad network's Unity plug-in (its mediation adapters): it does no
// network work. Each adapter remembers the consent it was given and prints it.
using UnityEngine;

namespace GoogleMobileAds.Api.Mediation.AppLovin
{
    public class AppLovin
    {
        static AppLovin()
        {
            Engine.Resetting += () =>
            {
                HasUserConsent = null;
                Initialized = false;
            };
        }

        /// <summary>The consent last given; null when none was given.</summary>
        public static bool? HasUserConsent { get; private set; }

        public static bool Initialized { get; private set; }

        public static void SetHasUserConsent(bool hasUserConsent)
        {
            HasUserConsent = hasUserConsent;
            Debug.Log("AppLovin: user consent " + hasUserConsent);
        }

        public static void Initialize()
        {
            Initialized = true;
            Debug.Log("AppLovin: initialized");
        }
    }
}

namespace GoogleMobileAds.Api.Mediation.IronSource
{
    public class IronSource
    {
        static IronSource()
        {
            Engine.Resetting += () => Consent = null;
        }

        /// <summary>The consent last given; null when none was given.</summary>
        public static bool? Consent { get; private set; }

        public static void SetConsent(bool consent)
        {
            Consent = consent;
            Debug.Log("IronSource: consent " + consent);
        }
    }
}

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient
    {
        private static UnityAdsClient instance;

        static UnityAdsClient()
        {
            Engine.Resetting += () => instance = null;
        }

        public static UnityAdsClient Instance
        {
            get
            {
                if (instance == null)
                    instance = new UnityAdsClient();
                return instance;
            }
        }

        private UnityAdsClient()
        {
        }

        /// <summary>The GDPR consent last given; null when none was given.</summary>
        public bool? GDPRConsent { get; private set; }

        public void SetGDPRConsentMetaData(bool consent)
        {
            GDPRConsent = consent;
            Debug.Log("UnityAds: GDPR consent " + consent);
        }
    }
}
