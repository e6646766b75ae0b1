// Tools and small behaviours: Data<T> saves, CustomDefineController's directive file, TButton,
// Template_Animation_UIPanel, the small behaviours with KrakenTest, GAManager; and their rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CustomDefineManagement2;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static CustomDefineManagement2.CustomDefineController;
using Group = CustomDefineManagement2.CustomDefineController.cdmBuildTargetGroup;

/// <summary>
/// Each test builds its objects with Make and Wire, drives frames and time through UnityHost and
/// checks the lines collected in Log; save files land in the Saves folder.
/// </summary>
public class ToolsTests : GameTest
{
    /// <summary>
    /// The smallest Data&lt;T&gt; subclass: two plain fields, and SAVE_FILE naming the main file
    /// that Save writes and Load reads.
    /// </summary>
    [Serializable]
    public class Progress : Data<Progress>
    {
        public int coins;
        public string player;
        public override string SAVE_FILE { get { return "progress.dat"; } }
    }

    /// <summary>
    /// Save is expected to write two copies side by side: the main file, and the same name with
    /// "temp_" in front.
    /// </summary>
    string Main => Path.Combine(Saves, "progress.dat");
    string Temp => Path.Combine(Saves, "temp_progress.dat");
    /// <summary>
    /// Creates an object carrying one component of type T and returns that component.
    /// </summary>
    static T Add<T>(string name) where T : Component => Make(name, typeof(T)).GetComponent<T>();

    [Fact]
    public void SaveWritesEncryptedCopiesAndLoadGivesANewObject()
    {
        // The folder exists before this save, so the empty-folder check below shows that Saveable
        // set to false alone keeps Save from writing either file.
        Directory.CreateDirectory(Saves);
        new Progress { Saveable = false, coins = 1 }.Save();
        Assert.False(File.Exists(Main) || File.Exists(Temp));
        // With no file on disk, Load gives back the very instance it was called on, not a new one.
        var empty = new Progress();
        Assert.Same(empty, empty.Load());

        var saved = new Progress { coins = 70, player = "Ada" };
        saved.Save();
        // Neither copy holds the field name as plain text, so both copies are written encrypted.
        foreach (string file in new[] { Main, Temp }) Assert.DoesNotContain("coins", File.ReadAllText(file));
        var fresh = new Progress();
        Progress loaded = fresh.Load();
        // A successful load returns a different object; FirstSave reads true after the first save,
        // and Save_Time is carried through the file unchanged.
        Assert.NotSame(fresh, loaded);
        Assert.Equal((70, "Ada", true), (loaded.coins, loaded.player, loaded.FirstSave));
        Assert.Equal(saved.Save_Time, loaded.Save_Time);

        // A temp file that can't be opened fails that save only.
        File.Delete(Temp);
        // A directory standing where the temp file goes makes the write of that save fail without
        // an exception leaving Save; once it is removed, the next save of 80 is written and read
        // back.
        Directory.CreateDirectory(Temp);
        saved.coins = 80;
        saved.Save();
        Directory.Delete(Temp);
        saved.Save();
        Assert.Equal(80, new Progress().Load().coins);
    }

    [Fact]
    public void LoadTakesTheNewestReadableCopy()
    {
        Directory.CreateDirectory(Saves);
        var data = new Progress { coins = 10 };
        data.Save();
        // Keeps the bytes of the save with coins 10 so the main file can be rolled back to it.
        byte[] first = File.ReadAllBytes(Main);
        data.coins = 20;
        data.Save();
        // Main now holds 10 and temp holds the newer 20; Load returns 20, so it compares the two
        // copies rather than always taking main.
        File.WriteAllBytes(Main, first); // the copy over the main file failed
        Assert.Equal(20, new Progress().Load().coins);

        byte[] second = File.ReadAllBytes(Temp);
        data.coins = 30;
        data.Save();
        // The reverse case: main holds 30 and temp is rolled back to 20, and Load again takes the
        // newer copy, 30.
        File.WriteAllBytes(Temp, second); // main newer than temp
        Assert.Equal(30, new Progress().Load().coins);

        byte[] damaged = File.ReadAllBytes(Main);
        // Flipping one bit of the last byte leaves main unreadable; Load falls back to the temp
        // copy with 20.
        damaged[damaged.Length - 1] ^= 1;
        File.WriteAllBytes(Main, damaged);
        Assert.Equal(20, new Progress().Load().coins);
        // Temp now holds plain JSON and main is still damaged: with no readable copy, Load returns
        // the same instance with coins 5 untouched.
        File.WriteAllText(Temp, "{\"coins\":99}");
        var none = new Progress { coins = 5 };
        Assert.Same(none, none.Load());
    }

    [Fact]
    public void DirectivesAreSavedLoadedAndSwitched()
    {
        UnityHost.Reset(Path.Combine(Saves, "data"), Saves); // the XML goes under dataPath, not src/
        // With no directive file written yet, LoadDirectives gives an empty list.
        Assert.Empty(LoadDirectives());
        SaveDirectives(new List<Directive> {
            new Directive { name = "DEBUG", targets = Group.Standalone | Group.Android, sortOrder = 2 },
            new Directive { name = "ADS", targets = Group.iOS, sortOrder = 1, enabled = false } });
        List<Directive> loaded = LoadDirectives();
        // ToString writes the name, " : ", then the target flags joined by ", "; the list comes
        // back in saved order, not by sortOrder, since DEBUG (sortOrder 2) stays first.
        Assert.Equal(new[] { "DEBUG : Standalone, Android", "ADS : iOS" }, loaded.ConvertAll(d => d.ToString()));
        // DEBUG never had enabled set and still loads as true; ADS keeps its false.
        Assert.Equal((2, true, 1, false), (loaded[0].sortOrder, loaded[0].enabled, loaded[1].sortOrder, loaded[1].enabled));
        Assert.Null(GetDirective("NOPE"));

        DisableDirective("DEBUG");
        EnableDirective("ADS");
        // Enabling an unknown name adds nothing: the count stays 2, while both real changes are
        // read back from the file.
        EnableDirective("NOPE");
        Assert.Equal((2, false, true), (LoadDirectives().Count, GetDirective("DEBUG").enabled, GetDirective("ADS").enabled));
    }

    [Fact]
    public void TargetGroupIconsAndFlags()
    {
        // iOS maps to the icon name "iPhone", while Android keeps its own name.
        Assert.Equal("iPhone", Group.iOS.ToIconName());
        Assert.Equal("Android", Group.Android.ToIconName());
        Enum both = Group.Standalone | Group.Android;
        // HasFlag is true only when every bit of the second value is set in the first, so Android
        // alone does not hold Standalone | Android; a value of another enum type throws
        // ArgumentException.
        Assert.True(BuildTargetGroupExtensions.HasFlag(both, Group.Android));
        Assert.False(BuildTargetGroupExtensions.HasFlag(both, Group.iOS));
        Assert.False(BuildTargetGroupExtensions.HasFlag(Group.Android, both));
        Assert.Throws<ArgumentException>(() => BuildTargetGroupExtensions.HasFlag(both, clickType.Click));
    }

    /// <summary>
    /// now counts OnClick_zero, which fires at the click; later counts OnClick, which fires after
    /// the pulse and wait.
    /// </summary>
    int now, later;

    /// <summary>
    /// Builds a TButton with its Animator and Image, turns on the click animation with a 0.5 s
    /// wait, and hooks both counters.
    /// </summary>
    TButton Button(out Animator anim, out Image img)
    {
        GameObject go = Make("Play", typeof(Image), typeof(Animator), typeof(TButton));
        TButton b = go.GetComponent<TButton>();
        anim = b.myAnimator = go.GetComponent<Animator>();
        img = go.GetComponent<Image>();
        Wire(b, "Animate_OnClick", true);
        Wire(b, "waitTime_click", 0.5f);
        b.OnClick_zero += () => now++;
        b.OnClick += () => later++;
        return b;
    }

    [Fact]
    public void TButtonFiresNowThenAfterThePulseNotTwice()
    {
        TButton b = Button(out Animator anim, out Image img);
        PointerEventData got = null, e = new PointerEventData();
        b.OnClick_data += d => got = d;

        // The first click fires only OnClick_zero at once and plays "pulse" at speed 4.
        b.OnPointerClick(e);
        Assert.Equal((1, 0), (now, later));
        Assert.Equal((true, 4f), (anim.GetCurrentAnimatorStateInfo(0).IsName("pulse"), anim.speed));
        // A second click while the pulse runs is dropped: neither count grows from it.
        b.OnPointerClick(new PointerEventData());
        UnityHost.Run(0.6f); // wait: 1 s / speed 4 + 0.5 s
        Assert.Equal((1, 0), (now, later));
        // At 0.6 s the speed is already back to 1, yet OnClick comes only within the next 0.3 s,
        // about 0.25 s + 0.5 s after the click; OnClick_data got the first click's event object.
        Assert.Equal(1f, anim.speed);
        Assert.True(UnityHost.RunUntil(() => later == 1, 0.3f));
        Assert.Same(e, got);

        // With allow_dobleClick_click set, both quick clicks fire at once (now reaches 3) and both
        // delayed calls follow within a second (later 3).
        Wire(b, "allow_dobleClick_click", true);
        b.OnPointerClick(e);
        b.OnPointerClick(e);
        Assert.Equal(3, now);
        UnityHost.Run(1);
        Assert.Equal(3, later);
    }

    [Fact]
    public void TButtonOffShakesSwapsImageAndDisabledNeverFires()
    {
        TButton b = Button(out Animator anim, out Image img);
        Sprite on = new Sprite { name = "on" }, off = new Sprite { name = "off" };
        Wire(b, "Sprite_enabled", on);
        Wire(b, "Sprite_disabled", off);
        Wire(b, "color_disabled", Color.red);
        Wire(b, "use_Advanced", true);
        // With use_Advanced set, turning Interactable off swaps in the disabled sprite and the
        // disabled colour.
        b.Interactable = false;
        Assert.Equal((off, Color.red), (img.sprite, img.color));

        Wire(b, "Animate_Disabled", true);
        // A click on the disabled button plays "shake" at speed 2 and fires neither event; after 2
        // s the speed is back to 1.
        b.OnPointerClick(new PointerEventData());
        Assert.Equal((true, 2f), (anim.GetCurrentAnimatorStateInfo(0).IsName("shake"), anim.speed));
        UnityHost.Run(2);
        Assert.Equal((0, 0, 1f), (now, later, anim.speed));

        // Active = true restores the enabled sprite and a white colour.
        b.Active = true;
        Assert.Equal((on, Color.white), (img.sprite, img.color));
        b.OnPointerClick(new PointerEventData());
        // Disabling the component during the wait sets the speed back to 1 and drops the pending
        // OnClick, while OnClick_zero has already fired.
        b.enabled = false;
        Assert.Equal(1f, anim.speed);
        UnityHost.Run(2);
        Assert.Equal((1, 0), (now, later));
        b.enabled = true;
        b.OnPointerClick(new PointerEventData());
        Assert.Equal(2, now);
    }

    [Fact]
    public void PanelAnimationsSetAnimatorAndFireEndsOnce()
    {
        Animator anim = Add<Animator>("Anim");
        GameObject child = anim.gameObject, go = Make("Panel");
        child.transform.SetParent(go.transform);
        var panel = go.AddComponent<Template_Animation_UIPanel>();
        // The panel drives the Animator found on its child, with the speed set here.
        panel.AnimatorSpeed = 2f;
        int cbIn = 0, cbOut = 0, evIn = 0, evOut = 0, ends = 0;
        panel.OnAnimationInEnds += () => evIn++;
        panel.OnAnimationOutEnds += () => evOut++;
        panel.OnAnimationEnds += () => ends++;

        // Entry sets the "active" bool and the speed; each FireInEnds raises OnAnimationInEnds and
        // OnAnimationEnds, but the callback given to StartEnterAnimation runs only once.
        panel.StartEnterAnimation(() => cbIn++);
        Assert.Equal((true, 2f), (anim.GetBool("active"), anim.speed));
        panel.Animator_FireInEnds();
        panel.Animator_FireInEnds();
        Assert.Equal((1, 2, 2), (cbIn, evIn, ends));

        // The speed is read again at each start, so 3 applies to the exit; the exit clears
        // "active" and does not run the entry callback again.
        panel.AnimatorSpeed = 3f;
        panel.StartExitAnimation(() => cbOut++);
        Assert.Equal((false, 3f), (anim.GetBool("active"), anim.speed));
        panel.Animator_FireOutEnds();
        panel.Animator_FireOutEnds();
        Assert.Equal((1, 2, 4, 1), (cbOut, evOut, ends, cbIn));

        // While the animator's object is inactive, the entry is held: three frames pass with
        // "active" still false, then it is set on the first frame after reactivation.
        child.SetActive(false);
        panel.StartEnterAnimation();
        UnityHost.Step(3);
        Assert.False(anim.GetBool("active"));
        child.SetActive(true);
        UnityHost.Step();
        Assert.True(anim.GetBool("active"));

        // The panel's own object, which holds the animator, is inactive when the entry is asked.
        GameObject own = Make("Own", typeof(Animator));
        own.SetActive(false);
        own.AddComponent<Template_Animation_UIPanel>().StartEnterAnimation();
        own.SetActive(true);
        UnityHost.Step();
        Assert.True(own.GetComponent<Animator>().GetBool("active"));
        Assert.Empty(UnityHost.Errors);
    }

    static GameObject Spawn(string name, Action<GameObject> set, params Type[] types)
    {
        // Builds a configured asset with the given components and setup, then returns an instance
        // of it, so the behaviour runs on a copy whose fields were set beforehand.
        return UnityEngine.Object.Instantiate(UnityHost.Asset(() => { var p = new GameObject(name, types); set(p); return p; }));
    }

    [Fact]
    public void TimedBehavioursFadeAndHide()
    {
        // Each Fade waits 1 s and then fades for 0.5 s; dontDesactivate decides whether the object
        // stays active afterwards.
        Action<GameObject, bool> fade = (p, keep) => { Fade f = p.GetComponent<Fade>();
            Wire(f, "delay", 1f); Wire(f, "duration", 0.5f); Wire(f, "dontDesactivate", keep); };
        GameObject toast = Spawn("Toast", p => fade(p, false), typeof(Image), typeof(Fade));
        GameObject kept = Spawn("Kept", p => fade(p, true), typeof(Text), typeof(Fade));
        GameObject timed = Make("Timed", typeof(TimeController));
        Image img = toast.GetComponent<Image>();
        // At 0.95 s nothing has changed; at 1.25 s the alpha is partway down, and the Image and
        // the Text fade alike.
        UnityHost.Run(0.95f);
        Assert.Equal(Color.white, img.color);
        UnityHost.Run(0.3f);
        Assert.InRange(img.color.a, 0.1f, 0.9f);
        Assert.Equal(img.color, kept.GetComponent<Text>().color);
        // By 1.65 s the fade is over: the toast is deactivated with its colour reset to white, and
        // the kept one stays active.
        UnityHost.Run(0.4f);
        Assert.False(toast.activeSelf);
        Assert.True(kept.activeSelf);
        Assert.Equal(Color.white, img.color);
        // TimeController, with its fields left as they are, is still active at 1.65 s and off by
        // 3.05 s.
        Assert.True(timed.activeSelf);
        UnityHost.Run(1.4f);
        Assert.False(timed.activeSelf);
    }

    [Fact]
    public void LayoutBehavioursFitTheScreen()
    {
        Make("Camera", typeof(Camera)).tag = "MainCamera";
        GameObject bg = Make("Background", typeof(SpriteRenderer), typeof(Resize), typeof(screenController));
        bg.GetComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(2, 4, 0)) };
        bg.transform.localScale = new Vector3(3, 3, 3);
        var moves = new[] { new Vector2(0, 50), new Vector2(0, -50), new Vector2(-20, 0), new Vector2(20, 0) };
        foreach (ScalerMoverDirectionEnum dir in Enum.GetValues(typeof(ScalerMoverDirectionEnum)))
        {
            var r = (RectTransform)Spawn("Capsule", p =>
            {
                var m = p.AddComponent<UICapsuleScalerMover>();
                m.Direction = dir;
                m.OriginalResolution = new Vector2(640, 1080); // screen 720x1280: a quarter of 80, 200
                ((RectTransform)p.transform).offsetMax = new Vector2(10, 10);
            }).transform;
            // moves is indexed by the enum's value: the vertical move is a quarter of 1280 - 1080
            // = 200, so 50; the horizontal one a quarter of 720 - 640 = 80, so 20; offsetMax keeps
            // its 10,10 on top of that.
            Vector2 v = moves[(int)dir];
            Assert.Equal((v, new Vector2(v.x + 10, v.y + 10)), (r.offsetMin, r.offsetMax));
        }

        Assert.True(Screen.fullScreen);
        // After one frame the scale of 3 is replaced: with a view 10 units high and 720/1280 of
        // that wide, x is the view width over the sprite's width of 2 (2.8125), y is 10 over its
        // height of 4, z is 1, and full screen is off.
        UnityHost.Step();
        Vector3 s = bg.transform.localScale;
        Assert.Equal(10f * 720 / 1280 / 2, s.x, 4);
        Assert.Equal(2.5f, s.y, 4);
        Assert.Equal(1f, s.z);
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void ContentBehaviours()
    {
        Sprite pic = new Sprite { name = "pic" };
        Image zoom = Add<Image>("Zoom"), picture = Add<Image>("Picture"), loaded = Add<Image>("Loaded");
        zoom.gameObject.SetActive(false);
        picture.sprite = pic;
        picture.gameObject.AddComponent<zoomimage>().Imagenzoom = zoom.gameObject;
        loaded.gameObject.AddComponent<imageLoader>();
        var copy = Add<TextoMaldito>("Copy");
        copy.textoMaldito = Add<Text>("From");
        copy.textoMaldito.text = "Hola";
        copy.newText = Add<Text>("To");
        GameObject music = Make("Music");
        Add<DontDestroy>("Keeper").audioS = new[] { music };
        Make("Substring", typeof(Substring));
        UnityHost.Step();
        // After the first frame the Log holds the line "1".
        Assert.Contains("1", Log);

        // Tapping the picture activates the zoom image and gives it the picture's sprite.
        UnityHost.Tap(picture.gameObject);
        Assert.Equal((true, pic), (zoom.gameObject.activeSelf, zoom.sprite));
        // imageLoader sets its Image's sprite to one named "a0003", and TextoMaldito copies its
        // source text into both newText and passingText.
        Assert.Equal("a0003", loaded.sprite.name);
        Assert.Equal(("Hola", "Hola"), (copy.newText.text, copy.passingText));
        // Across a scene load the object listed in audioS survives, but the Keeper holding the
        // list does not.
        SceneManager.LoadScene("Next");
        UnityHost.Step();
        Assert.Same(music, GameObject.Find("Music"));
        Assert.Null(GameObject.Find("Keeper"));

        Animator anim = Add<Animator>("Anim");
        anim.SetBool("abort", true);
        // Entering the state clears the animator's "abort" bool.
        ScriptableObject.CreateInstance<TemapleAnimationBehaviour>().OnStateEnter(anim, new AnimatorStateInfo(), 0);
        Assert.False(anim.GetBool("abort"));

        var vh = new VertexHelper();
        vh.AddVert(Vector3.zero, new Color32(), new Vector2());
        // OnPopulateMesh is not public, so it is called through reflection; it leaves the helper
        // with no vertices, so the blocker draws nothing.
        typeof(UIRayCastReciever).GetMethod("OnPopulateMesh", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(Add<UIRayCastReciever>("Blocker"), new object[] { vh });
        Assert.Equal(0, vh.currentVertCount);

        Make("Count", typeof(TestingCharCount));
        // With a fixed seed, thirty frames log one line each, and the values 0, 1 and 2 all
        // appear.
        UnityEngine.Random.InitState(7);
        Log.Clear();
        UnityHost.Step(30);
        Assert.Equal(30, Log.Count);
        Assert.Equal(new[] { "0", "1", "2" }, new SortedSet<string>(Log));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void KrakenTestCompletesItsRequiredStage()
    {
        // mySettings is private and static, so it is read by reflection; Links and KrakenFinished
        // outlive the test, so they are saved here and restored in finally.
        var settings = (KrakenControllerSettings)typeof(KrakenController)
            .GetProperty("mySettings", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        List<KrakenLinker> links = settings.Links;
        bool finished = KrakenController.KrakenFinished;
        settings.Links = new List<KrakenLinker>();
        try
        {
            // Attaching adds exactly one link, ordered First, required and active.
            KrakenController.AttachInitialization(KrakenTest.Name, new KrakenTest());
            KrakenLinker link = Assert.Single(settings.Links);
            Assert.Equal((KrakenInitializeOrder.First, true, true), (link.InitializeOrder, link.Required, link.Active));
            // A second required kraken of the stage that ends a few frames later: the stage waits for it.
            settings.Links.Add(new KrakenLinker(BasicToolsInitializer.Name, true, true, KrakenInitializeOrder.First, "KRAKEN") { Initializer = new BasicToolsInitializer() });
            // settings is cleared first, so the NotNull check afterwards shows it was set again
            // during this run, which must finish within 1 s.
            Kraken.VersionCode.settings = null;
            KrakenController.KrakenFinished = false;
            Make("Kraken", typeof(KrakenController));
            Assert.True(UnityHost.RunUntil(() => KrakenController.KrakenFinished, 1));
            Assert.NotNull(Kraken.VersionCode.settings);
        }
        finally { settings.Links = links; KrakenController.KrakenFinished = finished; }
    }

    [Fact]
    public void AnalyticsSendsHitsButNotInDebugMode()
    {
        // debugMode is static and shared, so it is restored in finally.
        bool debug = Constants.debugMode;
        try
        {
            Constants.debugMode = false;
            GAManager.Initialize();
            Assert.Contains("[analytics] tracking started", Log);
            Share share = Add<Share>("Share");
            share.textApp = Add<Text>("App");
            share.textappStore = Add<Text>("Store");
            UnityHost.Step();
            // shareText sends an event hit whose category, action and label are all "Share +Rest";
            // a screen view sends the screen name as cd.
            share.shareText();
            GAManager.SendScreenAnalytics("Puzzle Play_EN 1");
            Assert.Contains("[analytics] hit t=event&ec=Share +Rest&ea=Share +Rest&el=Share +Rest", Log);
            Assert.Contains("[analytics] hit t=screenview&cd=Puzzle Play_EN 1", Log);

            // With debugMode on, neither call logs any analytics line.
            Constants.debugMode = true;
            Log.Clear();
            share.shareText();
            GAManager.SendScreenAnalytics("Puzzle Play_EN 2");
            Assert.DoesNotContain(Log, l => l.StartsWith("[analytics]"));
            Assert.Empty(UnityHost.Errors);
        }
        finally { Constants.debugMode = debug; }
    }
}
