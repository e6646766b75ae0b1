// Plain stand-in for the ad network's Unity plug-in: it does no network work.
// An ad request: the extras the game adds (e.g. npa=1 when the user declined consent).
using System.Collections.Generic;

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
