// Languages: the menu's objects through the real classes: a flag tapped
// (Idioma.OnMouseDown -> LanguageManager, ChangeIcon), the flag arrows (SeleccionBanderas), texts
// kept translated (CanvasTranslator through XmlReader2 and src/Resources/Translations.xml), and the
// tic-tac-toe end popup (winDrawController) after a draw. Then the rules they rest on: the suffix
// and icon tables, the flag bounds, an unknown language name or nameID.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : GameTest
{
    static LanguageManager Manager() { return Make("Language Manager", typeof(LanguageManager)).GetComponent<LanguageManager>(); }

    static ChangeIcon Icons()
    {
        ChangeIcon c = Make("Icon Changer", typeof(ChangeIcon)).GetComponent<ChangeIcon>();
        c.Icono = Make("Icono", typeof(Image));
        c.IconoEng = new Sprite { name = "en" };
        c.IconoEsp = new Sprite { name = "es" };
        c.IconoFr = new Sprite { name = "fr" };
        c.IconoDe = new Sprite { name = "de" };
        c.Iconopt = new Sprite { name = "pt" };
        c.IconoRus = new Sprite { name = "ru" };
        return c;
    }

    static Sprite Shown(ChangeIcon c) { return c.Icono.GetComponent<Image>().sprite; }

    static Idioma Flag(string name, int language, ChangeIcon icons)
    {
        Idioma f = Make(name, typeof(Image), typeof(AudioSource), typeof(Idioma)).GetComponent<Idioma>();
        f.idioma = language;
        f.ChangeScript = icons;
        f.sound = f.GetComponent<AudioSource>();
        return f;
    }

    static Text Translated(string name, string nameID, string text)
    {
        CanvasTranslator t = Make(name, typeof(CanvasTranslator)).GetComponent<CanvasTranslator>();
        t.nameID = nameID;
        t.GetComponent<Text>().text = text;
        return t.GetComponent<Text>();
    }

    [Fact]
    public void TappingAFlagStoresTheLanguageClearsTheSavedPuzzleAndShowsItsIcon()
    {
        PlayerPrefs.SetInt("saveIsPaused", 1);
        for (int i = 0; i < 8; i++)
        {
            PlayerPrefs.SetInt("help" + i, 1);
            PlayerPrefs.SetString("characters" + i, "AB");
            PlayerPrefs.SetString("letter" + i, "A");
        }
        LanguageManager manager = Manager();
        ChangeIcon icons = Icons();
        Idioma flag = Flag("Flag", 2, icons);
        UnityHost.Step();
        Assert.Same(icons.IconoEng, Shown(icons));

        UnityHost.Tap(flag.gameObject);
        Assert.Equal(2, PlayerPrefs.GetInt("languageID"));
        Assert.Equal("_FR", PlayerPrefs.GetString("language"));
        Assert.Equal(2, manager.currentLanguage);
        Assert.Equal(0, PlayerPrefs.GetInt("saveIsPaused"));
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(0, PlayerPrefs.GetInt("help" + i));
            Assert.Equal("", PlayerPrefs.GetString("characters" + i));
            Assert.Equal("", PlayerPrefs.GetString("letter" + i));
        }
        Assert.True(flag.sound.isPlaying);
        Assert.Same(icons.IconoFr, Shown(icons));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void EachIndexHasItsSuffixAndIconAndAnIndexPastTheTablesFallsToEnglish()
    {
        Manager();
        ChangeIcon icons = Icons();
        Idioma flag = Flag("Flag", 0, icons);
        UnityHost.Step();
        string[] suffixes = { "_EN", "_ES", "_FR", "_DE", "_PT", "_RU", "_JA", "_KO", "_NL", "_PL", "_IT", "_CS", "_SK", "_SV", "_UK", "_ZH" };
        Sprite[] shown = { icons.IconoEng, icons.IconoEsp, icons.IconoFr, icons.IconoDe, icons.Iconopt, icons.IconoRus };
        for (int i = 0; i <= suffixes.Length; i++)
        {
            flag.idioma = i;
            UnityHost.Tap(flag.gameObject);
            Assert.Equal(i, PlayerPrefs.GetInt("languageID"));
            Assert.Equal(i < suffixes.Length ? suffixes[i] : "_EN", PlayerPrefs.GetString("language"));
            Assert.Same(i < shown.Length ? shown[i] : icons.IconoEng, Shown(icons));
        }
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheArrowsShiftFlagSpritesAndLanguagesByOneAndStopAtEitherEnd()
    {
        Manager();
        ChangeIcon icons = Icons();
        Idioma[] flags = { Flag("Flag0", 9, icons), Flag("Flag1", 9, icons), Flag("Flag2", 9, icons) };
        SeleccionBanderas arrows = Make("Flags", typeof(SeleccionBanderas)).GetComponent<SeleccionBanderas>();
        arrows.Banderas = flags.Select(f => f.gameObject).ToArray();
        arrows.idiomas = new[] { 5, 4, 3, 2, 1, 0 };
        arrows.spriteBanderas = Enumerable.Range(0, 6).Select(i => new Sprite { name = "flag" + i }).ToArray();
        UnityHost.Step();
        Assert.Equal(new[] { 5, 4, 3 }, flags.Select(f => f.idioma));

        arrows.leftMove();
        Assert.Equal(new[] { 5, 4, 3 }, flags.Select(f => f.idioma));
        Assert.All(flags, f => Assert.Null(f.GetComponent<Image>().sprite));

        void Shows(int first)
        {
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(arrows.idiomas[first + i], flags[i].idioma);
                Assert.Same(arrows.spriteBanderas[first + i], flags[i].GetComponent<Image>().sprite);
            }
        }
        for (int step = 1; step <= 3; step++)
        {
            arrows.rightMove();
            Shows(step);
        }
        arrows.rightMove();
        Shows(3);

        arrows.leftMove();
        arrows.leftMove();
        Shows(1);
        UnityHost.Tap(flags[0].gameObject);
        Assert.Equal(4, PlayerPrefs.GetInt("languageID"));
        Assert.Equal("_PT", PlayerPrefs.GetString("language"));
        Assert.Same(icons.Iconopt, Shown(icons));

        arrows.leftMove();
        Shows(0);
        arrows.leftMove();
        Shows(0);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ATranslatedTextShowsTheCurrentLanguageAndFollowsAChangeOnTheNextFrame()
    {
        PlayerPrefs.SetInt("languageID", 1);
        LanguageManager manager = Manager();
        Idioma french = Flag("Flag", 2, Icons());
        Text draw = Translated("Draw Text", "popUpDraw", "");
        Text unknown = Translated("Other Text", "noSuchText", "as it was");
        UnityHost.Step();
        Assert.Equal("¡Empate!", draw.text);
        Assert.Equal("as it was", unknown.text);

        manager.SetLanguage(0);
        UnityHost.Step();
        Assert.Equal("Draw!", draw.text);

        UnityHost.Tap(french.gameObject);
        Assert.Equal("Draw!", draw.text);
        UnityHost.Step();
        Assert.Equal("Match nul !", draw.text);
        Assert.Equal("as it was", unknown.text);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheLanguageManagerNamesTheLanguagesInIdOrderAndIgnoresAnUnknownName()
    {
        LanguageManager manager = Manager();
        UnityHost.Step();
        Assert.Equal("English", manager.GetLanguage());
        string[] names = { "English", "Spanish", "French", "German", "Portuguese", "Russian" };
        string[] ids = { "popUpDraw", "popUpWin", "exitAdvice", "noCoins", "cookiesNotice", "shareText" };
        var draws = new HashSet<string>();
        for (int i = 0; i < names.Length; i++)
        {
            manager.SetLanguage(names[i]);
            Assert.Equal(i, manager.currentLanguage);
            Assert.Equal(names[i], manager.GetLanguage());
            Assert.All(ids, id => Assert.False(string.IsNullOrWhiteSpace(manager.GetTranslation(id))));
            draws.Add(manager.GetTranslation("popUpDraw"));
        }
        Assert.Equal(names.Length, draws.Count);

        manager.SetLanguage("Klingon");
        Assert.Equal(5, manager.currentLanguage);
        manager.SetLanguage(2);
        Assert.Equal("French", manager.GetLanguage());
        Assert.Equal("Niveau réussi !", manager.GetTranslation("popUpWin"));
        Assert.Null(manager.GetTranslation("noSuchText"));
    }

    [Fact]
    public void AfterADrawTheEndPopupShowsTheDrawTextAndAfterAWinItKeepsItsOwn()
    {
        PlayerPrefs.SetInt("languageID", 2);
        Manager();
        GameController game = Make("GameController", typeof(GameController)).GetComponent<GameController>();
        UnityHost.Step();

        Text Popup()
        {
            GameObject popup = Make("PopUp", typeof(winDrawController));
            popup.SetActive(false);
            Text text = Translated("PopUp Text", "popUpWin", "");
            text.transform.SetParent(popup.transform, false);
            popup.GetComponent<winDrawController>().drawText = text;
            AnimControl anim = Make("VictoriaX", typeof(Animator), typeof(AnimControl)).GetComponent<AnimControl>();
            anim.popUP = popup;
            anim.xLoops(1);
            UnityHost.Step();
            return text;
        }

        game.PlayerWin();
        Text win = Popup();
        Assert.Equal("popUpWin", win.GetComponent<CanvasTranslator>().nameID);
        Assert.Equal("Niveau réussi !", win.text);

        game.PlayerDraw();
        Text draw = Popup();
        Assert.Equal("popUpDraw", draw.GetComponent<CanvasTranslator>().nameID);
        Assert.Equal("Match nul !", draw.text);
        Assert.Equal(1, PlayerPrefs.GetInt("totalDraw"));
        Assert.Empty(UnityHost.Errors);
    }
}
