// Ads: the ads as the boot starts them (AdInitializer through KrakenController, the shipped ad
// settings): consent, splash, the test screen (TestAdmob) button by button, the privacy button;
// then the rules: LoadAd's answers per state, the rewarded behaviour's answers, failed loads, no
// network.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GEvent.Ads;
using GoogleMobileAds.Android.Mediation.UnityAds;
using GoogleMobileAds.Api.Mediation.AppLovin;
using GoogleMobileAds.Api.Mediation.IronSource;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, but the ad classes keep their state in statics, so the
/// constructor puts back flags an earlier test may have left and Dispose undoes what this one
/// changed.
/// </summary>
public class AdsTests : GameTest, IDisposable
{
    /// <summary>
    /// The start of every log line about the interstitial on this ad unit, the splash included;
    /// tests append the event text to it.
    /// </summary>
    const string Splash = "InterstitialAd ca-app-pub-3940256099942544/1033173712: ";
    /// <summary>
    /// The object made for each serialized field of TestAdmob, keyed by field name; Txt and the
    /// loading-visuals checks look them up here.
    /// </summary>
    readonly Dictionary<string, GameObject> ui = new Dictionary<string, GameObject>();
    /// <summary>
    /// Kept so that Dispose can turn the screen off.
    /// </summary>
    TestAdmob screen;

    public AdsTests()
    {
        // The flag is private and static, so it is cleared through reflection.
        typeof(Ad_Video_Rewarded).GetField("_loading", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Ad_Video_Rewarded.LastRewardedInstance = null;
        LoadingScreenManager.AtAStart = LoadingScreenManager.WaitInterstitial = false;
        SceneLoader.DoNothing = false;
    }

    void IDisposable.Dispose()
    {
        if (screen != null) screen.gameObject.SetActive(false); // OnDisable leaves the static events
        // Boot changes the current culture, which would otherwise carry over to the next test on
        // this thread.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        // The inherited Dispose runs last, after the screen is off.
        Dispose();
    }

    void Boot(string culture = "en-US")
    {
        // The culture decides the consent path: with es-ES the boot waits for a GDPR answer, while
        // with en-US it goes on without one, as the tests below show.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(culture);
        // Static, so it is cleared before each boot; Finished waits on it.
        KrakenController.KrakenFinished = false;
        // There is no scene file, so this builder makes the boot scene's two objects when
        // UnityHost loads Boot.
        UnityHost.Scenes["Boot"] = () => { Make("KrakenController", typeof(KrakenController)); Make("Privacy", typeof(privacyCheck)); };
        UnityHost.Boot("Boot");
    }

    void Started(string culture = "en-US")
    {
        Boot(culture);
        // Fails unless the boot finishes within 10 seconds of game time; the following run adds
        // 0.1 s more of frames.
        Assert.True(Finished(10));
        UnityHost.Run(0.1f);
    }

    /// <summary>
    /// Steps frames until KrakenFinished is set or the time is up; false means it timed out.
    /// </summary>
    bool Finished(float seconds) { return UnityHost.RunUntil(() => KrakenController.KrakenFinished, seconds); }

    /// <summary>The ad test screen, each serialized field wired as the scene would before it is enabled.</summary>
    TestAdmob Screen()
    {
        GameObject panel = Make("TestAdmob");
        panel.SetActive(false);
        screen = panel.AddComponent<TestAdmob>();
        foreach (FieldInfo f in typeof(TestAdmob).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.IsDefined(typeof(SerializeField))))
        {
            GameObject go = ui[f.Name] = Make(f.Name);
            // A Text field gets a Text component on its new object, and every other field gets the
            // new object itself.
            Wire(screen, f.Name, f.FieldType == typeof(Text) ? (object)go.AddComponent<Text>() : go);
        }
        // Hidden at first, so that a test can see Rewarded_Check turn it on.
        ui["Rewarded_LoadingVisuals"].SetActive(false);
        panel.SetActive(true);
        // One frame lets the screen's first-frame work run before a test uses it.
        UnityHost.Step();
        return screen;
    }

    string Txt(string f) { return ui[f].GetComponent<Text>().text; }
    /// <summary>The console's lines, newest first, without their time.</summary>
    string[] Console() { UnityHost.Step(); return Txt("console").Split('\n').Select(l => l.Substring(9)).ToArray(); }
    /// <summary>
    /// Matches whole lines over the entire console, so repeated shows add up within a test; each
    /// call steps a frame through Console.
    /// </summary>
    int Lines(string line) { return Console().Count(l => l == line); }
    /// <summary>
    /// Counts, in the log rather than the console, how often that interstitial unit started a
    /// full-screen ad.
    /// </summary>
    int Shown() { return Log.Count(l => l == Splash + "showing a full-screen ad"); }

    [Fact]
    public void OutsideTheEuTheAdsStartPersonalisedAndTheSplashEndsTheKraken()
    {
        // A value of -1 means the event never came; InRange later requires that it came no earlier
        // than 3 seconds of game time.
        float afterSplash = -1;
        Action<GEvent_Ads_AfterSplash> heard = e => afterSplash = Time.time;
        GEvent_Ads_AfterSplash.AddListener(heard);
        Boot();
        UnityHost.Step(3);
        // After three frames there is no consent panel, and the splash already loads with no
        // extras: consent is given without asking.
        Assert.Null(GameObject.Find("GDPR(Clone)"));
        Assert.Contains(Splash + "loading, extras {}", Log);
        Assert.True(AppLovin.HasUserConsent == true && AppLovin.Initialized);
        Assert.True(UnityAdsClient.Instance.GDPRConsent == true && IronSource.Consent == true);
        Assert.True(Finished(10));
        GEvent_Ads_AfterSplash.RemoveListener(heard);
        Assert.InRange(afterSplash, 3f, Time.time);
        Assert.Equal(1, Shown());
        // 0 is the default, so no answer was stored; Decline stores 1 and Accept stores 2.
        Assert.Equal(0, PlayerPrefs.GetInt("gdprconfig"));
        Assert.Empty(UnityHost.Errors);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AnEuDeviceWaitsForItsAnswerWhichSetsTheConsent(bool accept)
    {
        Boot("es-ES");
        // es-ES takes the waiting path: five seconds later the boot is unfinished, no consent is
        // set and no interstitial has been requested.
        UnityHost.Run(5);
        Assert.False(KrakenController.KrakenFinished);
        Assert.Null(AppLovin.HasUserConsent);
        Assert.DoesNotContain(Log, l => l.StartsWith("InterstitialAd"));

        // The answer goes straight to the panel's Accept or Decline method.
        GameObject.Find("GDPR(Clone)").SendMessage(accept ? "Accept" : "Decline");
        Assert.Null(GameObject.Find("GDPR(Clone)"));
        Assert.Equal(accept ? 2 : 1, PlayerPrefs.GetInt("gdprconfig"));
        Assert.Equal(accept, AppLovin.HasUserConsent);
        Assert.Equal(accept, UnityAdsClient.Instance.GDPRConsent);
        // A decline leaves IronSource's consent unset (null) and asks for non-personalised ads
        // with npa=1.
        Assert.Equal(accept ? true : (bool?)null, IronSource.Consent);
        Assert.Contains(Splash + "loading, extras {" + (accept ? "" : "npa=1") + "}", Log);
        // Once answered, the boot finishes within 4 more seconds.
        Assert.True(Finished(4));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AStoredAnswerIsUsedAndThePrivacyButtonAsksAgain()
    {
        // A decline stored before boot, so the EU device is not asked again.
        PlayerPrefs.SetInt("gdprconfig", 1);
        Started("es-ES");
        Assert.Null(GameObject.Find("GDPR(Clone)"));
        Assert.Contains(Splash + "loading, extras {npa=1}", Log);
        Assert.False(AppLovin.HasUserConsent);

        // SetPrivacy brings the consent panel back even though an answer is stored.
        GameObject.Find("Privacy").GetComponent<privacyCheck>().SetPrivacy();
        Assert.True(GameObject.Find("GDPR(Clone)").activeSelf);
        GameObject.Find("GDPR(Clone)").SendMessage("Accept");
        Assert.Equal(2, PlayerPrefs.GetInt("gdprconfig"));
        // The ads loaded after the new answer carry it.
        Assert.True(AppLovin.HasUserConsent);
        // A new load is needed to see the new extras: it now goes out without npa=1.
        AdManager_Template.Interstitial_LoadAd();
        Assert.Contains(Splash + "loading, extras {}", Log);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheTestScreenLoadsShowsAndHidesTheBanner()
    {
        Started();
        TestAdmob t = Screen();
        t.Banner_LoadAd();
        // The status reads Loading... at once, and Hidden after the frame that Console steps;
        // console lines come newest first, so Cargando Banner follows Banner Loaded.
        Assert.Equal("Loading...", Txt("BannerStatus"));
        Assert.Equal(new[] { "Banner Loaded", "Cargando Banner" }, Console());
        Assert.Equal("Hidden", Txt("BannerStatus"));

        // Banner_Show toggles: the first call shows the banner at the bottom, the second hides it,
        // and the button label follows.
        t.Banner_Show();
        Assert.Equal("Shown", Txt("BannerStatus"));
        Assert.Equal("Hide", Txt("ShowHideBannerText"));
        Assert.EndsWith("banner at Bottom", Log.Last());
        t.Banner_Show();
        Assert.Equal("Hidden", Txt("BannerStatus"));
        Assert.Equal("Show", Txt("ShowHideBannerText"));
        Assert.EndsWith(": hidden", Log.Last());

        // A second load while a banner exists is refused.
        t.Banner_LoadAd();
        Assert.Equal("Ya exite un banner! Destruyelo antes...", Console()[0]);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheTestScreenLoadsShowsAndChecksTheInterstitial()
    {
        Started();
        TestAdmob t = Screen();
        t.Interstitial_LoadAd();
        Assert.Equal("Loading...", Txt("InterstitialStatus"));
        Assert.Equal(new[] { "Interstitial Loaded", "Cargando Interstitital" }, Console());
        Assert.Equal("Ready", Txt("InterstitialStatus"));

        t.Interstitial_Show();
        // Opening and closing happen over the frames stepped here and in Console, after which no
        // ad remains.
        UnityHost.Step();
        Assert.Equal(new[] { "Interstitial Closed", "Interstitial Opening", "Mostrando Interstitial..." }, Console().Take(3));
        Assert.Equal("No Ad", Txt("InterstitialStatus"));

        // LoadShow loads and shows in one call; Lines counts the whole console, so the 2 includes
        // the first close.
        t.Interstitial_LoadShow();
        UnityHost.Step(3);
        Assert.Equal(2, Lines("Interstitial Closed"));

        t.Interstitial_Check(); // the interstitial has no behaviour: it answers None and plays the ad
        UnityHost.Step(3);
        Assert.Contains("Interstitial Behaviour said: Do nothing", Console());
        Assert.Equal(3, Lines("Interstitial Closed"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheTestScreenLoadsAndShowsTheRewardedVideo()
    {
        Started();
        TestAdmob t = Screen();
        t.Rewarded_LoadAd();
        Assert.Equal("Loading...", Txt("RewardedStatus"));
        Assert.Equal(new[] { "Rewarded Loaded", "Cargando Rewarded" }, Console());
        Assert.Equal("Ready", Txt("RewardedStatus"));

        t.Rewarded_Show();
        UnityHost.Step();
        // Newest first: opening, started, reward, then closed.
        Assert.Equal(new[] { "Rewarded Closed", "Rewarded Rewarded: COMPLETED", "Rewarded Started", "Rewarded Opening" }, Console().Take(4));
        Assert.Equal("No Ad", Txt("RewardedStatus"));

        t.Rewarded_LoadShow();
        UnityHost.Step(3);
        Assert.Equal(2, Lines("Rewarded Rewarded: COMPLETED"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheRewardedBehaviourShowsEveryThirdCheckAndLoadsAnAdItMustShow()
    {
        Started();
        TestAdmob t = Screen();
        // The rewarded behaviour counts checks: the first answers Do nothing and loads nothing,
        // the second preloads, and the third shows.
        t.Rewarded_Check();
        Assert.Equal("Rewarded Behaviour said: Do nothing", Console()[0]);
        Assert.False(AdManager_Template.Rewarded_isLoaded);
        t.Rewarded_Check();
        Assert.Equal(new[] { "Rewarded Loaded", "Rewarded Behaviour said: Preload Ad" }, Console().Take(2));
        t.Rewarded_Show();
        UnityHost.Step(2);
        Assert.False(AdManager_Template.Rewarded_isLoaded);

        t.Rewarded_Check(); // the 3rd: Show, on an ad not loaded
        // The loading visuals are on before any frame runs, then off once the load ends in the
        // frame that Console steps.
        Assert.True(ui["Rewarded_LoadingVisuals"].activeSelf);
        Assert.Equal(new[] { "Rewarded UPDATE UI IsNotLoading", "Rewarded Loaded", "Rewarded UPDATE UI IsLoading",
            "Rewarded Behaviour said: Show Ad" }, Console().Take(4));
        Assert.False(ui["Rewarded_LoadingVisuals"].activeSelf);
        UnityHost.Step(2);
        Assert.Equal(2, Lines("Rewarded Rewarded: COMPLETED"));

        t.Rewarded_Check(); // the count starts again; a DontShow check answers Preload and counts not
        Assert.Equal("Rewarded Behaviour said: Do nothing", Console()[0]);
        Assert.Equal(AdVideoBehaviourResponse.Preload, AdManager_Template.Rewarded_Check(true));
        // The check with true was not counted, so this is the second check of the new round and it
        // preloads.
        t.Rewarded_Check();
        Assert.Equal("Rewarded Behaviour said: Preload Ad", Console()[1]);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void LoadAdAnswersPerState()
    {
        // No Started here: the screen is made right after boot, before the manager exists, and the
        // EU device keeps the ads waiting for consent.
        Boot("es-ES");
        TestAdmob t = Screen();
        t.Banner_LoadAd();
        Assert.Equal("Error inesperado ¿La instancia es null?", Console()[0]); // no manager yet
        UnityHost.Run(1);
        t.Banner_LoadAd(); t.Interstitial_LoadAd(); t.Rewarded_LoadAd();
        Assert.Equal(3, Lines("No se estan Inicializados, No lo cargamos")); // waiting for consent

        GameObject.Find("GDPR(Clone)").SendMessage("Accept");
        t.Interstitial_LoadAd();
        Assert.Equal("Hay otro Interstitital cargando", Console()[1]); // the splash is loading
        t.Interstitial_LoadAd();
        Assert.Equal("Ya hay un Interstitital cargado", Console()[0]);
        t.Rewarded_LoadAd();
        Assert.Equal("Cargando Rewarded", Console()[1]);
        Assert.True(Finished(4));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AdsWithoutAdUnitIdFailToLoadAndNoNetworkAnswersError()
    {
        // Resources.Load hands out its cached object, so clearing the ad unit IDs changes what
        // later loads of that path get, while the file is left as it is; the cache is emptied on
        // Engine.Resetting.
        AdSettings settings = Resources.Load<AdSettings>(AdManager_Template.prefsPathFromResources);
        settings.Banner.AdUnitID_Android = settings.Interstitials[0].AdUnitID_Android = settings.Rewarded.AdUnitID_Android = "";
        Started();
        TestAdmob t = Screen();
        t.Interstitial_LoadAd(); t.Rewarded_LoadAd(); t.Banner_LoadAd();
        // Newest first, so the banner, loaded last, heads the list.
        Assert.Equal(new[] { "Banner Failed To Load", "Rewarded Failed To Load", "Interstitial Failed To Load" }, Console().Take(3));
        Assert.Equal("No Ad", Txt("InterstitialStatus"));
        Assert.Equal("No Ad", Txt("RewardedStatus"));
        // A failed banner leaves no instance, while the interstitial and rewarded read No Ad.
        Assert.Equal("No Instance", Txt("BannerStatus"));
        t.Banner_LoadAd(); // a failed banner is dropped: a new one loads
        Assert.Equal(new[] { "Banner Failed To Load", "Cargando Banner" }, Console().Take(2));

        UnityHost.InternetReachability = NetworkReachability.NotReachable;
        // With no network each of the three loads answers the error line and adds nothing to the
        // log, so the count stays the same.
        int logged = Log.Count;
        t.Interstitial_LoadAd(); t.Rewarded_LoadAd(); t.Banner_LoadAd();
        Assert.Equal(3, Console().Take(3).Count(l => l == "Error inesperado ¿La instancia es null?"));
        Assert.Equal(logged, Log.Count);
        Assert.Empty(UnityHost.Errors);
    }
}
