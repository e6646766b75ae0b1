/*
 * Drives a debug screen for ads. Buttons call AdManager_Template to load, show or check banner,
 * interstitial and rewarded ads, and each result becomes a timestamped line in an on-screen
 * console. While the component is enabled, handlers are subscribed to the manager's static ad
 * events; each handler logs a line and refreshes the matching panel. Each panel's status text,
 * color and button visibility are recomputed from the manager's static state after loads, shows
 * and events, and also once per real-time second by a timer coroutine. The console text is rebuilt
 * one frame after each change, with the newest line first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestAdmob : MonoBehaviour
{
    /// <summary>
    /// Label that shows the whole log. RefreshConsole overwrites its text on each rebuild.
    /// </summary>
    [SerializeField] Text console;
    [SerializeField] Text BannerStatus;
    [SerializeField] Text InterstitialStatus;
    [SerializeField] Text RewardedStatus;
    [SerializeField] Text ShowHideBannerText;

    /// <summary>
    /// The status methods show or hide these button objects, so only the actions that fit the
    /// current ad state are offered.
    /// </summary>
    [Space]
    [SerializeField] GameObject Banner_Show_Button;
    [SerializeField] GameObject Banner_LoadAd_Button;

    [Space]
    [SerializeField] GameObject Interstitial_Show_Button;
    [SerializeField] GameObject Interstitial_LoadAd_Button;
    [SerializeField] GameObject Interstitial_LoadShowAd_Button;

    [Space]
    [SerializeField] GameObject Rewarded_Show_Button;
    [SerializeField] GameObject Rewarded_LoadAd_Button;
    [SerializeField] GameObject Rewarded_LoadShowAd_Button;
    /// <summary>
    /// Shown only between the manager's rewarded IsLoading and IsNotLoading UI events.
    /// </summary>
    [SerializeField] GameObject Rewarded_LoadingVisuals;

    /// <summary>
    /// Log entries in arrival order, oldest at index 0. The list stays null until OnEnable or a
    /// load or check button creates it, and AddLine and InsertLineAt drop lines while it is null.
    /// </summary>
    List<string> lines;

    private void OnEnable()
    {
        // The list is kept across disable and enable, so the log survives the object being
        // toggled.
        if (lines == null) lines = new List<string>();

        // Passing false refreshes the labels now rather than two frames later, so the panels are
        // correct before any event arrives.
        RefresAllStatus(false);

        //Add Banner Events
        AdManager_Template.OnBannerLoaded += BannerLoaded;
        AdManager_Template.OnBannerFailedToLoad += BannerFailedToLoad;
        AdManager_Template.OnBannerClosed += BannerClose;
        AdManager_Template.OnBannerLeavingApp += BannerLeavingApplication;
        AdManager_Template.OnBannerOpening += BannerOpenning;

        //Add Interstitial Events
        AdManager_Template.OnInterstitialLoaded += InterstitialLoaded;
        AdManager_Template.OnInterstitialOpening += InterstitialOpening;
        AdManager_Template.OnInterstitialLeavingApp += InterstitialLeavingApp;
        AdManager_Template.OnInterstitialFailedToLoad += InterstitialFailedToLoad;
        AdManager_Template.OnInterstitialClosed += InterstitialClosed;

        //Add Rewarded Events
        AdManager_Template.OnRewardedLoaded += RewardedLoaded;
        AdManager_Template.OnRewardedCompleted += RewardedCompleted;
        AdManager_Template.OnRewardedFailedToLoad += RewardedFailedToLoad;
        AdManager_Template.OnRewardedStarted += RewardedStarted;
        AdManager_Template.OnRewardedClosed += RewardedClosed;
        AdManager_Template.OnRewardedLeavingApp += RewardedLeavingApplication;
        AdManager_Template.OnRewardedOpening += RewardedOpening;
        AdManager_Template.OnRewarded_UpdateUI_AdIsLoading += Reward_UPDATEUI_IsLoading;
        AdManager_Template.OnRewarded_UpdateUI_AdIsNotLoading += Reward_UPDATEUI_IsNotLoading;

        // Keeps the labels current between ad events by polling the manager every real-time
        // second.
        StartCoroutine(_refreshTimer());
    }

    /// <summary>
    /// Removes exactly the handlers OnEnable added. The events are static, so any handler left
    /// subscribed would keep referring to this component after it is disabled or destroyed.
    /// </summary>
    private void OnDisable()
    {
        if (AdManager_Template.i == null) return;

        //Remove Banner Events
        AdManager_Template.OnBannerLoaded -= BannerLoaded;
        AdManager_Template.OnBannerFailedToLoad -= BannerFailedToLoad;
        AdManager_Template.OnBannerClosed -= BannerClose;
        AdManager_Template.OnBannerLeavingApp -= BannerLeavingApplication;
        AdManager_Template.OnBannerOpening -= BannerOpenning;

        //Remove Interstitial Events
        AdManager_Template.OnInterstitialLoaded -= InterstitialLoaded;
        AdManager_Template.OnInterstitialOpening -= InterstitialOpening;
        AdManager_Template.OnInterstitialLeavingApp -= InterstitialLeavingApp;
        AdManager_Template.OnInterstitialFailedToLoad -= InterstitialFailedToLoad;
        AdManager_Template.OnInterstitialClosed -= InterstitialClosed;

        //Remove Rewarded Events
        AdManager_Template.OnRewardedLoaded -= RewardedLoaded;
        AdManager_Template.OnRewardedCompleted -= RewardedCompleted;
        AdManager_Template.OnRewardedFailedToLoad -= RewardedFailedToLoad;
        AdManager_Template.OnRewardedStarted -= RewardedStarted;
        AdManager_Template.OnRewardedClosed -= RewardedClosed;
        AdManager_Template.OnRewardedLeavingApp -= RewardedLeavingApplication;
        AdManager_Template.OnRewardedOpening -= RewardedOpening;
        AdManager_Template.OnRewarded_UpdateUI_AdIsLoading -= Reward_UPDATEUI_IsLoading;
        AdManager_Template.OnRewarded_UpdateUI_AdIsNotLoading -= Reward_UPDATEUI_IsNotLoading;
    }
    /// <summary>
    /// LoadScene by name needs a scene called MainMenu in the build settings.
    /// </summary>
    public void GoToMenu()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
    }



    /// <summary>
    /// Puts the current local time in front of the text as HH:mm:ss and appends it. For example,
    /// 9:05:03 gives "09:05:03 Banner Loaded". The console redraw happens a frame later.
    /// </summary>
    void AddLine(string line)
    {
        if (lines == null) return;
        string hour, minuts, seconds;
        hour = ToHourTimeString(DateTime.Now.Hour);
        minuts = ToHourTimeString(DateTime.Now.Minute);
        seconds = ToHourTimeString(DateTime.Now.Second);

        line = hour + ":" + minuts + ":" + seconds + " " + line;

        lines.Add(line);
        RefreshConsole();
    }
    /// <summary>
    /// Works like AddLine but inserts at pos, stamped with dtime when one is given and with the
    /// current time otherwise. pos must be from 0 to lines.Count, or List.Insert throws.
    /// </summary>
    void InsertLineAt(string line, int pos, DateTime? dtime = null)
    {
        DateTime dt = dtime ?? DateTime.Now;

        if (lines == null) return;
        string hour, minuts, seconds;
        hour = ToHourTimeString(dt.Hour);
        minuts = ToHourTimeString(dt.Minute);
        seconds = ToHourTimeString(dt.Second);

        line = hour + ":" + minuts + ":" + seconds + " " + line;

        lines.Insert(pos, line);
        RefreshConsole();
    }

    /// <summary>
    /// Pads a single digit with a leading zero: 7 becomes "07" and 42 stays "42".
    /// </summary>
    string ToHourTimeString( int amount)
    {
        string s = amount.ToString();
        if (s.Length < 2) s = "0" + s;
        return s;
    }

    /// <summary>
    /// Each call queues its own rebuild one frame later. When several lines are logged in one
    /// frame, each queued rebuild reads the list as it stands at that point.
    /// </summary>
    void RefreshConsole()
    {
        if (lines == null) return;
        StartCoroutine(_WaitoneFrame(() => {

            string s = string.Empty;

            // Walks the list backwards so the newest line is on top. Lines [A, B, C] give
            // "C\nB\nA", with no trailing newline because index 0 gets none.
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                s += lines[i] + (i != 0 ? "\n" : string.Empty);
            }

            console.text = s;
        }
        ));
    }
    /// <summary>
    /// Runs act on the frame after the one that started the coroutine.
    /// </summary>
    IEnumerator _WaitoneFrame(Action act)
    {
        yield return null;
        act?.Invoke();
    }
    #region Banner
    /// <summary>
    /// Every ad event handler below follows the same pattern: log one line, then recompute that ad
    /// type's panel.
    /// </summary>
    void BannerLoaded()
    {
        AddLine("Banner Loaded");
        Banner_Status();
    }
    void BannerOpenning()
    {
        AddLine("Banner Openning");
        Banner_Status();
    }
    void BannerLeavingApplication()
    {
        AddLine("Banner Leaving Application");
        Banner_Status();
    }
    void BannerClose()
    {
        AddLine("Banner Closed");
        Banner_Status();
    }
    #endregion

    #region Interstitial

    void InterstitialClosed()
    {
        AddLine("Interstitial Closed");
        Interstitial_Status();
    }
    void InterstitialLoaded()
    {
        AddLine("Interstitial Loaded");
        Interstitial_Status();
    }
    void RewardedLoaded()
    {
        AddLine("Rewarded Loaded");
        Rewarded_Status();
    }
    void RewardedCompleted()
    {
        AddLine("Rewarded Rewarded: COMPLETED");
        Rewarded_Status();
    }
    void BannerFailedToLoad()
    {
        AddLine("Banner Failed To Load");
        Banner_Status();
    }
    void InterstitialFailedToLoad()
    {
        AddLine("Interstitial Failed To Load");
        Interstitial_Status();
    }

    void RewardedFailedToLoad()
    {
        AddLine("Rewarded Failed To Load");
        Rewarded_Status();
    }
    void InterstitialOpening()
    {
        AddLine("Interstitial Opening");
        Interstitial_Status();
    }
    void InterstitialLeavingApp()
    {
        AddLine("Interstitial Leaving App");
        Interstitial_Status();
    }
    void RewardedStarted()
    {
        AddLine("Rewarded Started");
        Rewarded_Status();
    }
    void RewardedOpening()
    {
        AddLine("Rewarded Opening");
        Rewarded_Status();
    }

    void RewardedClosed()
    {
        AddLine("Rewarded Closed");
        Rewarded_Status();
    }
    void RewardedLeavingApplication()
    {
        AddLine("Rewarded Leaving Application");
        Rewarded_Status();
    }
    /// <summary>
    /// The loading visuals are hidden before the status refresh, and IsLoading below shows them the
    /// same way.
    /// </summary>
    void Reward_UPDATEUI_IsNotLoading()
    {
        AddLine("Rewarded UPDATE UI IsNotLoading");
        Rewarded_LoadingVisuals.SetActive(false);
        Rewarded_Status();
    }
    void Reward_UPDATEUI_IsLoading()
    {
        AddLine("Rewarded UPDATE UI IsLoading");
        Rewarded_LoadingVisuals.SetActive(true);
        Rewarded_Status();
    }
    #endregion



    /// <summary>
    /// The log length is read before the manager is called, so the result message goes at that
    /// index, ahead of any line an event handler appends during the call. For example, with 5
    /// lines, if an event adds its line at index 5 during the call, the message is inserted at 5
    /// and the event line moves to 6.
    /// </summary>
    public void Banner_LoadAd()
    {
        if (lines == null) lines = new List<string>();
        int pos = lines.Count; // it wil add the line before the last line
        // Each LoadAdResponse is turned into a Spanish console message. Banner_AlreadyExists is
        // listed only for banners, and any value that reaches default logs nothing.
        switch (AdManager_Template.Banner_LoadAd())
        {
            case LoadAdResponse.NoAds:
                InsertLineAt("No se usan Ads, No cargamos el Banner", pos);
                break;

            case LoadAdResponse.NotInialziedError:
                InsertLineAt("No se estan Inicializados, No lo cargamos", pos);
                break;

            case LoadAdResponse.Loading:
                InsertLineAt("Hay otro Banner cargando", pos);
                break;

            case LoadAdResponse.Loaded:
                InsertLineAt("Ya hay un Banner cargado", pos);
                break;

            case LoadAdResponse.Error:
                InsertLineAt("Error inesperado ¿La instancia es null?", pos);
                break;

            case LoadAdResponse.Started:
                InsertLineAt("Cargando Banner", pos);
                break;
            case LoadAdResponse.Banner_AlreadyExists:
                InsertLineAt("Ya exite un banner! Destruyelo antes...", pos);
                break;
            default:
                break;
        }

        // The panel is refreshed for every response, including the default that logs nothing.
        Banner_Status();
    }
    /// <summary>
    /// Works as a toggle. It hides a shown banner or shows a hidden one, then sets the button label
    /// to the action the next press will perform. With no banner it only logs a line and leaves the
    /// label unchanged.
    /// </summary>
    public void Banner_Show()
    {
        if (!AdManager_Template.Banner_Exists) { AddLine("No existe el Banner!"); return; }

        if (AdManager_Template.Banner_Shown)
        {
            AddLine("Ocultando Banner");
            AdManager_Template.Banner_Hide();

            ShowHideBannerText.text = "Show";
        }
        else
        {
            AddLine("Mostrando Banner");
            AdManager_Template.Banner_Show();

            ShowHideBannerText.text = "Hide";
        }
       
        Banner_Status();
    }

    /// <summary>
    /// Same pattern as Banner_LoadAd for interstitials: read the log position, call the manager,
    /// insert the mapped message, refresh the panel. Here Banner_AlreadyExists would fall to
    /// default and log nothing.
    /// </summary>
    public void Interstitial_LoadAd()
    {
        if (lines == null) lines = new List<string>();

        int pos = lines.Count; // it wil add the line before the last line
        switch (AdManager_Template.Interstitial_LoadAd())
        {
            case LoadAdResponse.NoAds:
                InsertLineAt("No se usan Ads, No cargamos el Interstitital",pos);
                break;

            case LoadAdResponse.NotInialziedError:
                InsertLineAt("No se estan Inicializados, No lo cargamos", pos);
                break;

            case LoadAdResponse.Loading:
                InsertLineAt("Hay otro Interstitital cargando", pos);
                break;

            case LoadAdResponse.Loaded:
                InsertLineAt("Ya hay un Interstitital cargado", pos);
                break;

            case LoadAdResponse.Error:
                InsertLineAt("Error inesperado ¿La instancia es null?", pos);
                break;

            case LoadAdResponse.Started:
                InsertLineAt("Cargando Interstitital", pos);
                break;

            default:
                break;
        }

        Interstitial_Status();
    }

    /// <summary>
    /// Identical to Interstitial_LoadAd except that true is passed to the manager's load call. The
    /// messages are the same.
    /// </summary>
    public void Interstitial_LoadShow()
    {
        if (lines == null) lines = new List<string>();
        int pos = lines.Count; // it wil add the line before the last line
        switch (AdManager_Template.Interstitial_LoadAd(true))
        {
            case LoadAdResponse.NoAds:
                InsertLineAt("No se usan Ads, No cargamos el Interstitital", pos);
                break;

            case LoadAdResponse.NotInialziedError:
                InsertLineAt("No se estan Inicializados, No lo cargamos", pos);
                break;

            case LoadAdResponse.Loading:
                InsertLineAt("Hay otro Interstitital cargando", pos);
                break;

            case LoadAdResponse.Loaded:
                InsertLineAt("Ya hay un Interstitital cargado", pos);
                break;

            case LoadAdResponse.Error:
                InsertLineAt("Error inesperado ¿La instancia es null?", pos);
                break;

            case LoadAdResponse.Started:
                InsertLineAt("Cargando Interstitital", pos);
                break;

            default:
                break;
        }
        Interstitial_Status();
    }

    /// <summary>
    /// Logs which action the manager's interstitial behaviour recommends. It changes no ad state
    /// and does not refresh the panel, and a response outside the three listed cases logs nothing.
    /// </summary>
    public void Interstitial_Check()
    {
        if (lines == null) lines = new List<string>();

        int pos = lines.Count; // it wil add the line before the last line
        switch (AdManager_Template.Interstitial_Check())
        {
            case AdVideoBehaviourResponse.None:
                InsertLineAt("Interstitial Behaviour said: Do nothing", pos);
                break;

            case AdVideoBehaviourResponse.Preload:
                InsertLineAt("Interstitial Behaviour said: Preload Ad", pos);
                break;

            case AdVideoBehaviourResponse.Show:
                InsertLineAt("Interstitial Behaviour said: Show Ad", pos);
                break;
        }
    }

    /// <summary>
    /// The line is logged before the manager is asked to show, so any events raised during the show
    /// appear after it.
    /// </summary>
    public void Interstitial_Show()
    {
        AddLine("Mostrando Interstitial...");
        AdManager_Template.Interstitial_Show();

        Interstitial_Status();
    }


    /// <summary>
    /// Rewarded version of Interstitial_LoadAd, with the same log placement and response messages,
    /// followed by a refresh of the rewarded panel.
    /// </summary>
    public void Rewarded_LoadAd()
    {
        if (lines == null) lines = new List<string>();

        int pos = lines.Count; // it wil add the line before the last line
        switch (AdManager_Template.Rewarded_LoadAd())
        {
            case LoadAdResponse.NoAds:
                InsertLineAt("No se usan Ads, No cargamos el Rewarded", pos);
                break;

            case LoadAdResponse.NotInialziedError:
                InsertLineAt("No se estan Inicializados, No lo cargamos", pos);
                break;

            case LoadAdResponse.Loading:
                InsertLineAt("Hay otro Rewarded cargando", pos);
                break;

            case LoadAdResponse.Loaded:
                InsertLineAt("Ya hay un Rewarded cargado", pos);
                break;

            case LoadAdResponse.Error:
                InsertLineAt("Error inesperado ¿La instancia es null?", pos);
                break;

            case LoadAdResponse.Started:
                InsertLineAt("Cargando Rewarded", pos);
                break;

            default:
                break;
        }

        Rewarded_Status();
    }
    /// <summary>
    /// Logs, asks the manager to show, and refreshes the panel. No local check is made here that a
    /// rewarded ad is loaded.
    /// </summary>
    public void Rewarded_Show()
    {
        AddLine("Mostrando Rewarded");
        AdManager_Template.Rewarded_Show();
        Rewarded_Status();
    }

    /// <summary>
    /// Passes true to Rewarded_LoadAd, just as Interstitial_LoadShow does for interstitials, and
    /// logs the same messages as Rewarded_LoadAd.
    /// </summary>
    public void Rewarded_LoadShow()
    {
        if (lines == null) lines = new List<string>();
        int pos = lines.Count; // it wil add the line before the last line
        switch (AdManager_Template.Rewarded_LoadAd(true))
        {
            case LoadAdResponse.NoAds:
                InsertLineAt("No se usan Ads, No cargamos el Rewarded", pos);
                break;

            case LoadAdResponse.NotInialziedError:
                InsertLineAt("No se estan Inicializados, No lo cargamos", pos);
                break;

            case LoadAdResponse.Loading:
                InsertLineAt("Hay otro Rewarded cargando", pos);
                break;

            case LoadAdResponse.Loaded:
                InsertLineAt("Ya hay un Rewarded cargado", pos);
                break;

            case LoadAdResponse.Error:
                InsertLineAt("Error inesperado ¿La instancia es null?", pos);
                break;

            case LoadAdResponse.Started:
                InsertLineAt("Cargando Rewarded", pos);
                break;

            default:
                break;
        }

        Rewarded_Status();
    }

    /// <summary>
    /// Only reports the manager's rewarded recommendation. It makes no state or panel change.
    /// </summary>
    public void Rewarded_Check()
    {
        if (lines == null) lines = new List<string>();

        int pos = lines.Count; // it wil add the line before the last line
        switch (AdManager_Template.Rewarded_Check())
        {
            case AdVideoBehaviourResponse.None:
                InsertLineAt("Rewarded Behaviour said: Do nothing", pos);
                break;

            case AdVideoBehaviourResponse.Preload:
                InsertLineAt("Rewarded Behaviour said: Preload Ad", pos);
                break;

            case AdVideoBehaviourResponse.Show:
                InsertLineAt("Rewarded Behaviour said: Show Ad", pos);
                break;
        }
    }

    /// <summary>
    /// Loops until the coroutine is stopped. WaitForSecondsRealtime ignores Time.timeScale, so
    /// polling continues while timeScale is 0.
    /// </summary>
    IEnumerator _refreshTimer()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1f);
            RefresAllStatus(false);
        }
    }
   
    /// <summary>
    /// nextFrame defaults to true, so a call with no argument refreshes two frames later. OnEnable
    /// and the timer pass false to refresh at once.
    /// </summary>
    public void RefresAllStatus(bool nextFrame = true)
    {
        if (nextFrame)
        {
            StartCoroutine(_refreshNextFrame());
        }
        else
        {
            Banner_Status();
            Interstitial_Status();
            Rewarded_Status();
        }
    }
    /// <summary>
    /// The two yields wait two frames before the refresh runs.
    /// </summary>
    IEnumerator _refreshNextFrame()
    {
        yield return null;
        yield return null;
        RefresAllStatus(false);
    }

    /// <summary>
    /// Checks the states in priority order, and the status flag skips the later checks once one
    /// matches. The order is: no banner instance (red, only Load offered), loading (yellow, no
    /// buttons), shown (green, Show button), otherwise hidden (yellow, Show button).
    /// </summary>
    void Banner_Status()
    {
        string msg = string.Empty;
        Color c = Color.green;
        bool status = false;

        if (!AdManager_Template.Banner_Exists) 
        {
            msg = "No Instance";
            c = Color.red;
            status = true;

            Banner_LoadAd_Button.SetActive(true);
            Banner_Show_Button.SetActive(false);
        } 
        if (!status && AdManager_Template.Banner_isLoading) 
        {
            msg = "Loading...";
            c = Color.yellow;
            status = true;

            Banner_LoadAd_Button.SetActive(false);
            Banner_Show_Button.SetActive(false);
        }    
        if (!status && AdManager_Template.Banner_Shown) 
        {
            msg = "Shown";
            c = Color.green;
            status = true;

            Banner_LoadAd_Button.SetActive(false);
            Banner_Show_Button.SetActive(true);
        }       
        if (!status && !AdManager_Template.Banner_Shown) 
        {
            if (AdManager_Template.Banner_isLoading)
            {
                msg = "Loading...";

                Banner_LoadAd_Button.SetActive(false);
                Banner_Show_Button.SetActive(false);
            }
            else
            {
                msg = "Hidden";
                Banner_LoadAd_Button.SetActive(false);
                Banner_Show_Button.SetActive(true);
            }
            // Yellow covers both branches of this last case.
            c = Color.yellow;
        }
        BannerStatus.text = msg;
        BannerStatus.color = c;
    }
    /// <summary>
    /// The loaded and loading flags give four cases, each handled by exactly one block. Neither
    /// flag gives "No Ad" in red with Load offered. Loading only gives "Loading..." in yellow with
    /// no buttons. Loaded only gives "Ready" in green. Loaded while also loading gives "Ready" in
    /// magenta. Both Ready cases offer only Show.
    /// </summary>
    void Interstitial_Status()
    {
        string msg = string.Empty;
        Color c = Color.green;
        bool status = false;

        if (!AdManager_Template.Interstitial_isLoaded && !AdManager_Template.Interstitial_isLoading) 
        { 
            msg = "No Ad"; 
            c = Color.red;
            status = true; 

            Interstitial_Show_Button.SetActive(false);
            Interstitial_LoadAd_Button.SetActive(true);
        }
        if (!status && !AdManager_Template.Interstitial_isLoaded && AdManager_Template.Interstitial_isLoading) 
        { 
            msg = "Loading..."; 
            c = Color.yellow;
            status = true; 

            Interstitial_Show_Button.SetActive(false);
            Interstitial_LoadAd_Button.SetActive(false);
        }
        if (!status && AdManager_Template.Interstitial_isLoaded && !AdManager_Template.Interstitial_isLoading) 
        { 
            msg = "Ready"; 
            c = Color.green;
            status = true; 

            Interstitial_Show_Button.SetActive(true);
            Interstitial_LoadAd_Button.SetActive(false);
        }
        if (!status && AdManager_Template.Interstitial_isLoaded && AdManager_Template.Interstitial_isLoading) 
        { 
            msg = "Ready"; 
            c = Color.magenta;
            status = true; 

            Interstitial_Show_Button.SetActive(true);
            Interstitial_LoadAd_Button.SetActive(false);
        }
        InterstitialStatus.text = msg;
        InterstitialStatus.color = c;
    }
    /// <summary>
    /// Applies the same four-case table as Interstitial_Status to the rewarded flags, with the same
    /// texts, colors and button choices.
    /// </summary>
    void Rewarded_Status()
    {
        string msg = string.Empty;
        Color c = Color.green;
        bool status = false;

        if (!AdManager_Template.Rewarded_isLoaded && !AdManager_Template.Rewarded_isLoading) 
        { 
            msg = "No Ad"; 
            c = Color.red;
            status = true; 

            Rewarded_LoadAd_Button.SetActive(true);
            Rewarded_Show_Button.SetActive(false);
        }
        if (!status && !AdManager_Template.Rewarded_isLoaded && AdManager_Template.Rewarded_isLoading) 
        { 
            msg = "Loading..."; 
            c = Color.yellow;
            status = true;

            Rewarded_LoadAd_Button.SetActive(false);
            Rewarded_Show_Button.SetActive(false);
        }
        if (!status && AdManager_Template.Rewarded_isLoaded && !AdManager_Template.Rewarded_isLoading) 
        { 
            msg = "Ready"; 
            c = Color.green;
            status = true;

            Rewarded_LoadAd_Button.SetActive(false);
            Rewarded_Show_Button.SetActive(true);
        }
        if (!status && AdManager_Template.Rewarded_isLoaded && AdManager_Template.Rewarded_isLoading) 
        { 
            msg = "Ready"; 
            c = Color.magenta;
            status = true; 

            Rewarded_LoadAd_Button.SetActive(false);
            Rewarded_Show_Button.SetActive(true);
        }
        RewardedStatus.text = msg;
        RewardedStatus.color = c;
    }
}
