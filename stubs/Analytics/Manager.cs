// Plain stand-in for the analytics service's Unity client: it builds each hit's fields as the
// service's measurement protocol names them and prints the hit to the log; nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SA.Analytics.Google
{
    public enum HitType { Pageview, Screenview, Event }

    public static class Manager
    {
        public static Client Client { get; } = new Client();

        public static void StartTracking()
        {
            Debug.Log("[analytics] tracking started");
        }
    }

    public class Client
    {
        readonly List<KeyValuePair<string, string>> hit = new List<KeyValuePair<string, string>>();

        public void CreateHit(HitType type)
        {
            hit.Clear();
            hit.Add(new KeyValuePair<string, string>("t", type.ToString().ToLowerInvariant()));
        }

        public void SetEventCategory(string category) { hit.Add(new KeyValuePair<string, string>("ec", category)); }
        public void SetEventAction(string action) { hit.Add(new KeyValuePair<string, string>("ea", action)); }
        public void SetEventLabel(string label) { hit.Add(new KeyValuePair<string, string>("el", label)); }

        public void Send()
        {
            Debug.Log("[analytics] hit " + string.Join("&", hit.Select(f => f.Key + "=" + f.Value)));
            hit.Clear();
        }

        public void SendScreenHit(string screenName)
        {
            CreateHit(HitType.Screenview);
            hit.Add(new KeyValuePair<string, string>("cd", screenName));
            Send();
        }
    }
}
