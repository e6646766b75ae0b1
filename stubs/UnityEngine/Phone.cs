// Stand-in for the phone: WWW over the APK's files (the APK's assets are the project's
// src/StreamingAssets) and the Java side reached through AndroidJavaClass/AndroidJavaObject,
// for the Java classes the game names. What the phone would show is printed to the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        public WWW(string url)
        {
            string jar = "jar:file://" + Application.dataPath + "!/assets/";
            string path = url.StartsWith(jar) ? Path.Combine(Application.dataPath, "StreamingAssets", url.Substring(jar.Length))
                : url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "404 Not Found: " + url;
        }

        /// <summary>
        /// The file is read in the constructor, so the load is always done at once; Unity's WWW
        /// downloads in the background, and real web addresses are not fetched here but read as
        /// file paths.
        /// </summary>
        public bool isDone { get { return true; } }
        public byte[] bytes { get; } = new byte[0];
        public string error { get; }
        public void Dispose() { }
    }

    public class AndroidJavaObject : IDisposable
    {
        static readonly string[] euCountries = { "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU",
            "IE", "IT", "LV", "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE" };

        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        /// <summary>
        /// The constructor arguments are ignored and no Java object exists; Unity creates the Java
        /// object with them.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args)
        {
            if (className == "android.content.Intent")
            {
                // setAction, setType and putExtra keep their values and return the intent.
                fields[methodName == "putExtra" ? (string)args[0] : methodName] = args[args.Length - 1];
                return (T)(object)this;
            }
            throw new NotSupportedException(className + "." + methodName);
        }

        public void Call(string methodName, params object[] args)
        {
            if (className == "android.app.Activity" && methodName == "startActivity")
            {
                var intent = (AndroidJavaObject)args[0];
                Debug.Log("[phone] startActivity " + string.Join(" ", intent.fields.Select(f => f.Key + "=\"" + f.Value + "\"")));
                return;
            }
            throw new NotSupportedException(className + "." + methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            switch (className + "." + fieldName)
            {
                case "android.content.Intent.ACTION_SEND": return (T)(object)"android.intent.action.SEND";
                case "android.content.Intent.EXTRA_SUBJECT": return (T)(object)"android.intent.extra.SUBJECT";
                case "android.content.Intent.EXTRA_TEXT": return (T)(object)"android.intent.extra.TEXT";
                case "com.unity3d.player.UnityPlayer.currentActivity": return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            throw new NotSupportedException(className + "." + fieldName);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == "com.lanrinor.euusercheck.EUUserCheck" && methodName == "isEU")
            {
                // The device's country, from the machine's culture.
                string culture = CultureInfo.CurrentCulture.Name;
                string country = culture.Contains("-") ? new RegionInfo(culture).TwoLetterISORegionName : "";
                return (T)(object)euCountries.Contains(country);
            }
            throw new NotSupportedException(className + "." + methodName);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
