/*
 * Version settings of the Basic Tools kraken: the asset that BasicToolsInitializer loads from
 * Resources and keeps in VersionCode.settings.
 */
using UnityEngine;

namespace Kraken
{
    public class VersionCodeSettings : ScriptableObject
    {
        public static string ResourcesLocation = "VersionCodeSettings";
    }

    public static class VersionCode
    {
        public static VersionCodeSettings settings;
    }
}
