using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shares a text message through Android's ACTION_SEND intent and then sends a share event to
/// analytics. The subject is read from textApp, and the body is textappStore followed by
/// Constants.URLPlayStore. Both are read at the moment of sharing. shareText does this at once, and
/// shareWithTime runs the same steps after 0.2 seconds in a coroutine.
/// </summary>
public class Share : MonoBehaviour
{
    // Start is called before the first frame update
    public string shareString;
    public Text textApp;
    public Text textappStore;
    private string subject;
    private string body;

    void Start()
    {
        // This overwrites any Inspector value, so the analytics event uses this name unless it is
        // changed after Start.
        shareString = "Share +Rest";
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void shareText()
    {
        subject = textApp.text;
        body = textappStore.text + " " + Constants.URLPlayStore;

        //aqui bajo la url de la appstore 

        AndroidJavaClass sendIntentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject sendIntentObject = new AndroidJavaObject("android.content.Intent");
        // In Java, setAction, setType and putExtra return the intent itself, which is why they are
        // called with an AndroidJavaObject result. The returned objects are not kept.
        sendIntentObject.Call<AndroidJavaObject>("setAction", sendIntentClass.GetStatic<string>("ACTION_SEND"));
        sendIntentObject.Call<AndroidJavaObject>("setType", "text/plain");
        sendIntentObject.Call<AndroidJavaObject>("putExtra", sendIntentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        sendIntentObject.Call<AndroidJavaObject>("putExtra", sendIntentClass.GetStatic<string>("EXTRA_TEXT"), body);
        // The intent is started from Unity's current Android activity. AndroidJavaClass needs the
        // Java runtime, so this runs only on an Android player.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", sendIntentObject);

        sendAnalyticsEvent();
    }

    private void sendAnalyticsEvent()
    {
            GAManager.SendEventAnalytics(shareString);

    }

    public void shareWithTime()
    {
        StartCoroutine(shareInTime());
    }

    /// <summary>
    /// Repeats the steps of shareText after the delay and reads the labels at that later time.
    /// </summary>
    IEnumerator shareInTime()
    {
        yield return new WaitForSeconds(0.2f);
        subject = textApp.text;
        body = textappStore.text + " " + Constants.URLPlayStore;

        //aqui bajo la url de la appstore 

        AndroidJavaClass sendIntentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject sendIntentObject = new AndroidJavaObject("android.content.Intent");
        sendIntentObject.Call<AndroidJavaObject>("setAction", sendIntentClass.GetStatic<string>("ACTION_SEND"));
        sendIntentObject.Call<AndroidJavaObject>("setType", "text/plain");
        sendIntentObject.Call<AndroidJavaObject>("putExtra", sendIntentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        sendIntentObject.Call<AndroidJavaObject>("putExtra", sendIntentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", sendIntentObject);

        sendAnalyticsEvent();
    }
}
