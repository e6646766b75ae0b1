// Menus and navigation: SceneLoader, GameFlow, Rate,
// SoundController, Share, UrlManager/UrlCookies, LoadingScreenManager (with its mended wait bound).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.UnityHost;

public class MenuTests : GameTest, IDisposable
{
    const string AdShown = "showing a full-screen ad";
    readonly bool finished = KrakenController.KrakenFinished, doNothing = SceneLoader.DoNothing;
    readonly float bound = LoadingScreenManager.TimeToWaitForInsterstitial;

    public MenuTests() { KrakenController.KrakenFinished = true; SceneLoader.DoNothing = false; }

    void IDisposable.Dispose()
    {
        (KrakenController.KrakenFinished, SceneLoader.DoNothing, LoadingScreenManager.TimeToWaitForInsterstitial) = (finished, doNothing, bound);
        LoadingScreenManager.AtAStart = LoadingScreenManager.WaitInterstitial = false;
        Dispose();
    }

    static string Scene => SceneManager.GetActiveScene().name;
    static SceneLoader Loader => GameObject.Find("sceneloader").GetComponent<SceneLoader>();
    static void Open(string scene) { SceneManager.LoadScene(scene); Step(); }
    static void Back() { PressKey(KeyCode.Escape); Step(); }
    int Count(string text) => Log.Count(l => l.Contains(text));

    // The ads as the boot leaves them: an AdManager kept across scenes, the splash ad done.
    static void StartAds()
    {
        var ads = new GameObject("Ads");
        UnityEngine.Object.DontDestroyOnLoad(ads);
        ads.AddComponent<AdManager>().Initialize(Resources.Load<ScriptableObject>("AdSettings"), null);
        Run(3.2f);
    }

    static SceneLoader MakeLoader()
    {
        SceneLoader loader = Make("sceneloader", typeof(SceneLoader)).GetComponent<SceneLoader>();
        (loader.adviseText = Make("AdviseText")).SetActive(false);
        return loader;
    }

    // The game scene's rate popups, known to the loader as its back key needs them.
    static void MakeRate()
    {
        SceneLoader loader = MakeLoader();
        Rate rate = Make("GameController", typeof(Rate)).GetComponent<Rate>();
        (rate.panel = loader.popUpRate = Make("PopUpRate", typeof(Image))).SetActive(false);
        (rate.ratePanel = loader.popUpStars = Make("PopUpStars")).SetActive(false);
        rate.thatButton = Make("RateYes", typeof(Image));
        rate.thatButton2 = Make("RateNo", typeof(Image));
        rate.rendererColor = Make("RateText", typeof(Text)).GetComponent<Text>();
    }

    [Fact]
    public void LoaderChangesScenesShowsTheBannerInGameAndBackHidesIt()
    {
        StartAds();
        Scenes["MainMenu"] = Scenes["Game"] = () => MakeLoader();
        Open("MainMenu");
        Step(2);
        Assert.False(AdManager_Template.Banner_Exists);
        Loader.LoadScene("Game");
        Step();
        Assert.Equal("Game", Scene);
        Step(2);
        Assert.True(AdManager_Template.Banner_Shown);
        Back();
        Assert.Equal("MainMenu", Scene);
        Assert.False(AdManager_Template.Banner_Shown);

        Loader.LoadWithTime("Game");
        Run(0.18f);
        Assert.Equal("MainMenu", Scene);
        Run(0.04f);
        Assert.Equal("Game", Scene);
        Loader.GoBack();
        Step();
        Assert.Equal("MainMenu", Scene);
        Assert.Empty(Errors);
    }

    [Fact]
    public void BackClosesTheRatePopupsAdvisesInTheMenuThenQuitsAndDoNothingBlocksIt()
    {
        KrakenController.KrakenFinished = false;
        StartAds();
        PlayerPrefs.SetInt("pantallaTotal", 7);
        Scenes["Game"] = MakeRate;
        Scenes["MainMenu"] = () => MakeLoader();
        Open("Game");
        Step();
        Assert.False(AdManager_Template.Banner_Exists);
        GameObject popUp = GameObject.Find("PopUpRate");
        Back();
        Assert.Equal("Game", Scene);
        Assert.False(popUp.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("noRate"));

        SceneLoader.DoNothing = true;
        Back();
        Assert.Equal("Game", Scene);
        SceneLoader.DoNothing = false;
        Back();
        Assert.Equal("MainMenu", Scene);

        Step();
        Back();
        Assert.True(Loader.adviseText.activeSelf);
        Assert.False(QuitRequested);
        Back();
        Assert.True(QuitRequested);
        Assert.Empty(Errors);
    }

    void RunFlow()
    {
        Scenes["Flow"] = () => { MakeLoader(); Make("GameFlow", typeof(GameFlow)); };
        Scenes["Game"] = () => MakeLoader();
        Log.Clear();
        Open("Flow");
        Run(1.9f);
        Assert.Equal("Flow", Scene);
        Run(0.2f);
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void GameFlowShowsTheDueInterstitialAndLoadsGame()
    {
        StartAds();
        PlayerPrefs.SetInt("interstitial", 1);
        PlayerPrefs.SetInt("pantalla_EN", 4);
        RunFlow();
        Assert.Equal(1, Count(AdShown));
        Assert.Equal(0, PlayerPrefs.GetInt("interstitial"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void GameFlowCountsUpBelowTheStepAndShowsNoAdUpToLevelThree()
    {
        StartAds();
        PlayerPrefs.SetInt("pantalla_EN", 3);
        RunFlow();
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("interstitial"), Count(AdShown)));
        RunFlow();
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("interstitial"), Count(AdShown)));
    }

    [Fact]
    public void RateOpensOnItsStepFadesToTheStarsAndNeverAgainIsKept()
    {
        PlayerPrefs.SetInt("pantallaTotal", 7);
        Scenes["Game"] = MakeRate;
        Open("Game");
        Step();
        Rate rate = GameObject.Find("GameController").GetComponent<Rate>();
        Assert.True(rate.panel.activeSelf);
        Assert.True(Loader.rate);
        Assert.Equal(1, PlayerPrefs.GetInt("rateTime"));

        rate.FadeIn();
        Run(2.1f);
        Assert.Equal(Color.black, rate.panel.GetComponent<Image>().canvasRenderer.GetColor());
        Assert.Equal(0.1f, rate.thatButton2.GetComponent<Image>().canvasRenderer.GetAlpha(), 3);

        Color colour = rate.rendererColor.color;
        rate.FadeOut();
        Run(0.3f);
        Assert.InRange(rate.rendererColor.color.a, 0.2f, 0.8f);
        Assert.False(rate.ratePanel.activeSelf);
        Run(0.22f);
        Assert.True(rate.ratePanel.activeSelf);
        Assert.False(rate.panel.activeSelf);
        Run(0.2f);
        Assert.Equal(colour, rate.rendererColor.color);

        rate.NeverAgain();
        Assert.Equal(1, PlayerPrefs.GetInt("noRate"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void RateFollowsItsScheduleAndOpensOnNoOtherStart()
    {
        Scenes["Game"] = MakeRate;
        // pantallaTotal, rateTime, noRate, opens; steps 7, 18, 33...: 5n + 2n², n = rateTime + 1
        foreach (var (total, time, no, opens) in new[] { (18, 1, 0, true), (7, 1, 0, false), (8, 0, 0, false), (7, 0, 1, false) })
        {
            PlayerPrefs.SetInt("pantallaTotal", total);
            PlayerPrefs.SetInt("rateTime", time);
            PlayerPrefs.SetInt("noRate", no);
            Open("Game");
            Step();
            Assert.Equal(opens, GameObject.Find("PopUpRate") != null);
            Assert.Equal(opens ? time + 1 : time, PlayerPrefs.GetInt("rateTime"));
        }
    }

    [Fact]
    public void SoundTogglesVolumeAndSpriteAndANewStartKeepsIt()
    {
        Sprite on = new Sprite(), off = new Sprite();
        Func<Image> start = () =>
        {
            Scenes["MainMenu"] = () =>
            {
                SoundController sound = Make("Sound", typeof(Image), typeof(SoundController)).GetComponent<SoundController>();
                sound.soundONOFF = new[] { on, off };
                sound.soundImage = sound.GetComponent<Image>();
            };
            Open("MainMenu");
            Step();
            return GameObject.Find("Sound").GetComponent<Image>();
        };
        Action<Image> tap = b => b.GetComponent<SoundController>().ActivateAndChangeSpriteSound(b.gameObject);
        Image button = start();
        Assert.Equal(1f, AudioListener.volume);
        Assert.Same(on, button.sprite);
        tap(button);
        Assert.Same(off, button.sprite);
        Run(0.28f);
        Assert.Equal(1f, AudioListener.volume);
        Run(0.04f);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));

        Reset(Src, Saves);
        button = start();
        Assert.Equal(0f, AudioListener.volume);
        Assert.Same(off, button.sprite);
        tap(button);
        Assert.Equal(1f, AudioListener.volume);
        Assert.Same(on, button.sprite);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Empty(Errors);
    }

    [Fact]
    public void ShareSendsTheIntentAndTheEventNowOrAFifthOfASecondLater()
    {
        Share share = Make("Share", typeof(Share)).GetComponent<Share>();
        (share.textApp = Make("AppName", typeof(Text)).GetComponent<Text>()).text = "Picture Quiz";
        (share.textappStore = Make("StoreText", typeof(Text)).GetComponent<Text>()).text = "Play it!";
        Step();
        string[] sent = { "[phone] startActivity setAction=\"android.intent.action.SEND\" setType=\"text/plain\" android.intent.extra.SUBJECT="
            + "\"Picture Quiz\" android.intent.extra.TEXT=\"Play it! " + Constants.URLPlayStore + "\"", "[analytics] hit t=event&ec=Share +Rest&ea=Share +Rest&el=Share +Rest" };
        Func<string[]> said = () => Log.Where(l => l.StartsWith("[")).ToArray();
        share.shareText();
        Assert.Equal(sent, said());
        Log.Clear();
        share.shareWithTime();
        Run(0.18f);
        Assert.Empty(Log);
        Run(0.04f);
        Assert.Equal(sent, said());
        Assert.Empty(Errors);
    }

    [Fact]
    public void StoreAndTermsButtonsOpenTheirPages()
    {
        GameObject links = Make("Links", typeof(UrlManager), typeof(UrlCookies));
        Step();
        links.GetComponent<UrlManager>().CallURL();
        links.GetComponent<UrlCookies>().CallURL();
        Assert.Equal("[phone] opens " + Constants.URLPlayStore, Log[0]);
        Assert.Equal("[phone] opens http://www.studio.example/terms/", Log[1]);
    }

    // The loading screen kept across scenes; its child SceneThings shows while it loads.
    static LoadingScreenManager MakeLoadingScreen(out GameObject things)
    {
        GameObject go = Make("LoadingScreen");
        go.SetActive(false);
        LoadingScreenManager screen = go.AddComponent<LoadingScreenManager>();
        (things = Make("SceneThings")).transform.SetParent(go.transform);
        Wire(screen, "SceneThings", things);
        go.SetActive(true);
        return screen;
    }

    [Fact]
    public void LoadingScreenLoadsBehindItselfAndCallsBackOnce()
    {
        bool atAStart = false;
        Scenes["Game"] = () => atAStart = LoadingScreenManager.AtAStart;
        Open("MainMenu");
        LoadingScreenManager screen = MakeLoadingScreen(out GameObject things);
        int calls = 0;
        LoadingScreenManager.LoadScene("Loading", "Game", () => calls++);
        Assert.True(things.activeSelf);
        Run(1f);
        Assert.Equal("MainMenu", Scene);
        Assert.True(RunUntil(() => Scene == "Game", 0.5f));
        Assert.True(atAStart);
        Assert.Equal(1, calls);
        Assert.True(RunUntil(() => !screen.isLoading, 0.1f));
        Assert.False(things.activeSelf);
        Assert.False(LoadingScreenManager.AtAStart);

        Open("MainMenu");
        Assert.Equal(1, calls);
        Assert.Empty(Errors);
    }

    [Fact]
    public void LoadingScreenLoadsByIndexOrNameAndDropsASecondRequest()
    {
        BuildScenes = new[] { "Loading", "MainMenu", "Game" };
        Open("MainMenu");
        LoadingScreenManager screen = MakeLoadingScreen(out _);
        var loads = new (Action<Action> load, string scene)[]
        {
            (done => LoadingScreenManager.LoadScene(0, 2, done), "Game"),
            (done => LoadingScreenManager.LoadScene("Loading", 1, done), "MainMenu"),
            (done => LoadingScreenManager.LoadScene(0, "Game", done), "Game"),
            (done => LoadingScreenManager.LoadScene("Loading", "MainMenu", done), "MainMenu"),
        };
        foreach (var (load, scene) in loads)
        {
            int calls = 0, dropped = 0;
            load(() => calls++);
            Step(5);
            load(() => dropped++);
            Assert.True(RunUntil(() => !screen.isLoading, 2f));
            Assert.Equal(scene, Scene);
            Assert.Equal((1, 0), (calls, dropped));
        }
        Assert.Empty(Errors);
    }

    [Fact]
    public void LoadingScreenWaitsForASceneStartInterstitialUntilItOpensOrTheBoundRunsOut()
    {
        LoadingScreenManager.TimeToWaitForInsterstitial = 8f;
        foreach (string device in new[] { "en-US", "es-ES" })
        {
            // es-ES: an EU device yet to answer the consent; the ad asked for never opens.
            Reset(Src, Saves);
            CultureInfo.CurrentCulture = new CultureInfo(device);
            StartAds();
            Scenes["Game"] = () => AdManager_Template.Interstitial_Show();
            LoadingScreenManager screen = MakeLoadingScreen(out GameObject things);
            LoadingScreenManager.LoadScene("Loading", "Game");
            Assert.True(RunUntil(() => Scene == "Game", 2f));
            if (device == "en-US")
                Assert.True(RunUntil(() => Count(AdShown) == 2, 0.1f));
            else
                Run(7.5f);
            Assert.True(things.activeSelf);
            Assert.True(RunUntil(() => !screen.isLoading, device == "en-US" ? 0.1f : 1f));
        }
        Assert.Empty(Errors);
    }
}
