// Plain stand-in for the ad network's Unity plug-in: it does no network work.
// An ad request: the extras the game adds (e.g. npa=1 when the user declined consent).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest(Dictionary<string, string> extras)
        {
            Extras = extras;
        }

        /// <summary>The extras added with Builder.AddExtra.</summary>
        public Dictionary<string, string> Extras { get; private set; }

        public class Builder
        {
            private readonly Dictionary<string, string> extras = new Dictionary<string, string>();

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(new Dictionary<string, string>(extras));
            }
        }

        /// <summary>
        /// How every ad of the stand-in answers a load, a frame later: loaded when there is an ad
        /// unit id, failed when it is empty; no answer once the ad is gone.
        /// </summary>
        internal static void Answer(string ad, string adUnitId, AdRequest request, Func<bool> gone, Action loaded, Action<AdFailedToLoadEventArgs> failed)
        {
            Debug.Log(ad + " " + adUnitId + ": loading, " + Describe(request));
            Engine.Defer(() =>
            {
                if (gone()) return;
                if (string.IsNullOrEmpty(adUnitId)) failed(new AdFailedToLoadEventArgs { Message = "Invalid request: no ad unit id" });
                else loaded();
            });
        }

        /// <summary>How the stand-in prints a request in its log lines.</summary>
        internal static string Describe(AdRequest request)
        {
            if (request == null)
                return "no request";
            var parts = new List<string>();
            foreach (KeyValuePair<string, string> extra in request.Extras)
                parts.Add(extra.Key + "=" + extra.Value);
            return "extras {" + string.Join(", ", parts) + "}";
        }
    }
}
