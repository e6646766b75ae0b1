// The picture-word puzzle and its screen hit. The "Game" scene's objects are built as the scene
// holds them and run by the engine stand-in, on the level database that ships (1bbdd2piksv11.db:
// level 1 TIGER / TIGRE with pictures a0001 and a0002, level 2 PIANO), copied through WWW's jar:
// URL and read through Mono.Data.Sqlite.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test gets a new instance, so the constructor re-registers the scene builders and every load
/// of "Game" calls BuildGame again, which reassigns the fields below to the newest objects.
/// </summary>
public class PuzzleTests : GameTest
{
    /// <summary>
    /// Filled by BuildGame on each load of "Game", so after a second Open these fields point at the
    /// rebuilt objects, not the first ones.
    /// </summary>
    fourPicsGame game;
    helpFPics help;
    Quest quest;
    Text coins, questCount;
    /// <summary>
    /// These objects are kept so tests can read activeSelf after the scripts show or hide them: the
    /// win popup, the not-enough-coins toast and the quest's claim button.
    /// </summary>
    GameObject popup, toast, claim;

    public PuzzleTests()
    {
        // Constants.debugMode is static, so it is reset here for every test rather than carried
        // over from whatever ran before.
        Constants.debugMode = false;
        // A fixed seed makes the letter shuffles and extra-letter draws repeat from run to run;
        // tests that need a different draw reseed before Open.
        Random.InitState(1);
        UnityHost.Scenes["Game"] = BuildGame;
        // An empty "MainMenu" lets a test leave the game scene without building anything else, as
        // the leave-and-return test does.
        UnityHost.Scenes["MainMenu"] = () => { };
    }

    // The prefs that FirstInit and LanguageManager leave at level 1.
    static void Prefs(int languageID, string sufix, int coins = 50)
    {
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("languageID", languageID);
        PlayerPrefs.SetString("language", sufix);
        // Every language's counter starts at level 1: the keys are "pantalla", "pantalla_EN",
        // "pantalla_FR" and so on, and the Spanish game counts in the unsuffixed "pantalla", as
        // the last test shows.
        foreach (string level in new[] { "", "_EN", "_FR", "_DE", "_PT", "_RU" }) PlayerPrefs.SetInt("pantalla" + level, 1);
        // With 0 no saved board is restored on Open; the tests assert that a started level sets it
        // to 1 and a win sets it back to 0.
        PlayerPrefs.SetInt("saveIsPaused", 0);
    }

    /// <summary>
    /// Builds an object with just the one component and returns that component, for fields that the
    /// scripts type as a component rather than a GameObject.
    /// </summary>
    static T Ui<T>(string name) where T : Component { return Make(name, typeof(T)).GetComponent<T>(); }

    /// <summary>
    /// Positions matter because placed letters are moved onto slot positions, and popups and toasts
    /// must start inactive so their activeSelf can signal a win or a refusal.
    /// </summary>
    static GameObject At(string name, float y, bool active = true)
    {
        GameObject go = Make(name);
        go.transform.position = new Vector3(0, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Mirrors the objects of the "Game" scene and wires each inspector field by hand, so the
    /// scripts' Start finds everything already set when the scene's first frame runs.
    /// </summary>
    void BuildGame()
    {
        // ScreenTracker is created first; the screen-turn test subscribes to
        // ScreenTracker.i.OnScreenResized.
        Make("ScreenTracker", typeof(ScreenTracker));
        GameObject camera = At("Main Camera", 0);
        camera.AddComponent<Camera>();
        camera.tag = "MainCamera";
        // The camera sits at z = -10, in front of the z = 0 plane that At places every object in.
        camera.transform.position = new Vector3(0, 0, -10);
        // callDB lives on the same object as fourPicsGame; the level data it reads reaches the
        // game there (see the keyboard test's note on numPartida).
        game = Make("GameController", typeof(fourPicsGame), typeof(callDB)).GetComponent<fourPicsGame>();
        game.imagen1 = Ui<Image>("Picture1");
        game.imagen2 = Ui<Image>("Picture2");
        // Slots at y = -1 sit above the two letter rows at -3 and -4, so a letter's height alone
        // tells whether it stands on a slot or in a row.
        game.panelWord = At("Slots", -1);
        game.rowAnswer = At("Letters1", -3);
        game.row2Answer = At("Letters2", -4);
        // The slot asset is a bare Image; for TIGER the game ends up with five slot children under
        // panelWord.
        game.prefabWord = UnityHost.Asset(() => Make("Slot", typeof(Image)));
        // Each letter carries WordProperties, whose myLetra, placed and locked fields the helpers
        // below read, and a child Text.
        game.prefabLetra = UnityHost.Asset(() =>
        {
            GameObject letter = Make("Letter", typeof(Image), typeof(WordProperties));
            Make("Text", typeof(Text)).transform.SetParent(letter.transform, false);
            return letter;
        });
        game.popUP = popup = At("WinPopup", 0, false);
        game.coinText = coins = Ui<Text>("Coins");
        game.lombrizAnimator = Ui<Animator>("Worm");
        game.audioclick = Ui<AudioSource>("Click");
        help = Ui<helpFPics>("Help");
        // The hint and the game share one coins Text, so a hint purchase and a win reward both
        // show on the same label.
        help.coinText = coins;
        help.toast = toast = At("Toast", 0, false);
        help.helpCoinsSound = help.gameObject.AddComponent<AudioSource>();
        // fourScript gives the hint access to the game's letters and slots, which it moves and
        // locks.
        help.fourScript = game;
        quest = Ui<Quest>("Quest");
        quest.Q1Contadorcincoseguidos = questCount = Ui<Text>("QuestCount");
        quest.Q1TxtcoinsQuest1 = Ui<Text>("QuestCoins");
        quest.Q1boton1 = Ui<Button>("Claim");
        // The claim button's object is kept to check that it hides after the reward is taken and
        // shows again after the quest resets.
        claim = quest.Q1boton1.gameObject;
        quest.QuestPanel = Make("QuestPanel");
    }

    // Loads "Game" and runs its first frame (the scripts' Start).
    static void Open()
    {
        // Opening while "Game" is already loaded rebuilds it, which is how tests restart a level
        // or move on to the next one.
        SceneManager.LoadScene("Game");
        UnityHost.Step();
    }

    // Level 1 in English, after the free first letter.
    static void Play()
    {
        Prefs(0, "_EN");
        Open();
        // 0.2 seconds is the delay the first test measures before the free first letter lands in
        // slot 0.
        UnityHost.Run(0.2f);
    }

    /// <summary>
    /// Letters in the order of game.letrasPosition, the game's own list, as their WordProperties.
    /// </summary>
    WordProperties[] Letters { get { return game.letrasPosition.Select(l => l.GetComponent<WordProperties>()).ToArray(); } }
    /// <summary>
    /// Finds the first letter with that character and placed state; First throws if none matches,
    /// so a test tapping a letter that is not there fails at once.
    /// </summary>
    WordProperties Letter(char c, bool placed = false) { return Letters.First(l => l.myLetra == c.ToString() && l.placed == placed); }
    /// <summary>
    /// Each character is looked up after the previous taps, so a placed letter is never tapped
    /// again by mistake.
    /// </summary>
    void Tap(string letters) { foreach (char c in letters) UnityHost.Tap(Letter(c).gameObject); }
    /// <summary>
    /// Taps the copy that sits on a slot, which the game sends back to its row unless it is locked.
    /// </summary>
    void TakeBack(char c) { UnityHost.Tap(Letter(c, true).gameObject); }
    /// <summary>
    /// Reads the slots left to right with "_" for an empty one; for example, after the free letter
    /// of TIGER it is "T____".
    /// </summary>
    string Placed { get { return string.Concat(game.posible.Select(p => p ?? "_")); } }
    /// <summary>
    /// Letters in row order, first row then second; comparing this before leaving and after
    /// reopening checks that the shuffle was restored, not redrawn.
    /// </summary>
    string Rows { get { return string.Concat(new[] { game.rowAnswer, game.row2Answer }.SelectMany(r => r.transform.Cast<Transform>()).Select(t => t.GetComponent<WordProperties>().myLetra)); } }

    // The letter stands on the slot that holds it (words without repeated letters).
    void AssertOnSlot(WordProperties letter, float lift)
    {
        // The slot is found with IndexOf on the slot contents, which only gives the first
        // occurrence; that is why this check needs a word without repeated letters.
        Vector3 slot = game.wordPosition[System.Array.IndexOf(game.posible, letter.myLetra)].transform.position;
        Assert.True(letter.placed);
        Assert.Equal(slot.x, letter.transform.position.x, 4);
        // Placed letters stand above their slot by lift: the tests pass 0.18 for letters set
        // without a tap (the free letter, a hint, a restored letter) and 0.16 for tapped letters
        // and for all letters after a screen turn.
        Assert.Equal(slot.y + lift, letter.transform.position.y, 4);
    }

    [Fact]
    public void LevelOneCopiesTheDatabaseShowsItsRowAndPlacesTheFreeFirstLetter()
    {
        // An app whose bundled database can't be read copies nothing, so the next start copies it.
        string copy = Path.Combine(Saves, "1bbdd2piksv11.db");
        // With the saves folder as the source there is no bundled database to copy, so Open logs
        // the copy error and writes nothing.
        UnityHost.Reset(Saves, Saves);
        UnityHost.Scenes["Game"] = BuildGame;
        Prefs(0, "_EN");
        Open();
        Assert.False(File.Exists(copy));
        Assert.Contains(UnityHost.Errors, e => e.StartsWith("No se pudo copiar la BD"));

        // Now the shipped files are the source, and the copy in the saves folder must match the
        // bundled file byte for byte.
        UnityHost.Reset(Src, Saves);
        UnityHost.Scenes["Game"] = BuildGame;
        Prefs(0, "_EN");
        Open();

        Assert.Equal(File.ReadAllBytes(Path.Combine(Src, "StreamingAssets", "1bbdd2piksv11.db")), File.ReadAllBytes(copy));
        Assert.Equal("a0001", game.imagen1.sprite.name);
        Assert.Equal("a0002", game.imagen2.sprite.name);
        // TIGER gives five slots and five letters, two in the first row and three in the second.
        Assert.Equal(5, game.panelWord.transform.childCount);
        Assert.Equal(2, game.rowAnswer.transform.childCount);
        // The row letters are sorted before comparing, so the check holds whatever order the
        // shuffle chose.
        Assert.Equal("EGIRT", string.Concat(Rows.OrderBy(c => c)));
        Assert.Equal("50", coins.text);
        // The screen name carries the language suffix and the level number.
        Assert.Contains("[analytics] hit t=screenview&cd=Puzzle Play_EN 1", Log);

        // The clock is read after Open's first frame, so the measured delay covers only the wait
        // for the free letter.
        float start = Time.time;
        Assert.Equal("_____", Placed);
        // RunUntil gives up after one second; the assertion below pins the wait to 0.2 seconds.
        Assert.True(UnityHost.RunUntil(() => game.posible[0] != null, 1));
        Assert.Equal(0.2f, Time.time - start, 3);
        Assert.Equal("T____", Placed);
        WordProperties t = Letter('T', true);
        // The free letter is locked, so later taps cannot take it back.
        Assert.True(t.locked);
        AssertOnSlot(t, 0.18f);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("saveIsPaused"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TappingTheLettersInOrderWinsAndNoHintIsSoldAfterIt()
    {
        Prefs(0, "_EN");
        // pantallaTotal counts levels across all languages; a win adds one, 7 becoming 8.
        PlayerPrefs.SetInt("pantallaTotal", 7);
        Open();
        UnityHost.Run(0.2f);
        // Four of five slots are filled, so there is no win yet.
        Tap("IGE");
        Assert.False(popup.activeSelf);
        Tap("R");

        Assert.Equal("TIGER", Placed);
        Assert.True(game.audioclick.isPlaying);
        Assert.True(popup.activeSelf);
        // A win pays 35 coins: 50 + 35 = 85, both in the prefs and on the label.
        Assert.Equal(85, PlayerPrefs.GetInt("coins"));
        Assert.Equal("85", coins.text);
        // Only the English counter advances; the unsuffixed Spanish counter stays at 1.
        Assert.Equal(2, PlayerPrefs.GetInt("pantalla_EN"));
        Assert.Equal(1, PlayerPrefs.GetInt("pantalla"));
        Assert.Equal(8, PlayerPrefs.GetInt("pantallaTotal"));
        Assert.Equal(0, PlayerPrefs.GetInt("saveIsPaused"));

        // After a win, tapping a placed letter and buying a hint change nothing: the word stays
        // whole, no coins are spent and no toast appears.
        TakeBack('R');
        UnityHost.Tap(help.gameObject);
        Assert.Equal("TIGER", Placed);
        Assert.Equal(85, PlayerPrefs.GetInt("coins"));
        Assert.False(toast.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AWrongOrderFillsTheSlotsWithoutAWinAndATapTakesALetterBack()
    {
        Play();
        // R's row position is taken before any tap, so its return can be checked against it.
        Vector3 home = Letter('R').transform.position;
        // T already fills slot 0, so the taps fill slots 1 to 4 in tap order, giving TERGI, which
        // is not the answer.
        Tap("ERGI");

        Assert.Equal("TERGI", Placed);
        Assert.False(popup.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("pantalla_EN"));
        // The worm animates while every slot is full with a wrong word and stops once one letter
        // is taken back.
        Assert.True(game.lombrizAnimator.GetBool("animar"));

        WordProperties r = Letter('R', true);
        UnityHost.Tap(r.gameObject);
        Assert.False(r.placed);
        Assert.Equal(home.x, r.transform.position.x, 4);
        Assert.Equal(home.y, r.transform.position.y, 4);
        // Taking R back empties the slot it held, slot 2.
        Assert.Equal("TE_GI", Placed);
        Assert.False(game.lombrizAnimator.GetBool("animar"));

        // T is locked, so taking it back leaves the slots unchanged.
        TakeBack('T');
        Assert.Equal("TE_GI", Placed);
        // A tapped letter goes to the first empty slot, here slot 2 again.
        Tap("R");
        Assert.Equal("TERGI", Placed);
        AssertOnSlot(r, 0.16f);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void PastLevel15OfItsLanguageTheRowsGetDistinctExtraLettersAndFullSlotsBlockTheRest()
    {
        // English level 16 (TABLE) of a player whose Spanish counter is still at 1. Seed 20 draws an
        // extra letter equal to one already there, then a T on the retry, which only a scan from
        // index 0 catches.
        Prefs(0, "_EN");
        // Only the English counter is moved to 16; the Spanish one stays at 1, so the extras
        // depend on the level of the language being played.
        PlayerPrefs.SetInt("pantalla_EN", 16);
        Random.InitState(20);
        // No time is run after Open, so the free T is not placed yet when the extras are tapped
        // below.
        Open();

        string letters = string.Concat(Letters.Select(l => l.myLetra));
        // Ten letters is twice the length of TABLE, all different, five in each row.
        Assert.Equal(10, letters.Length);
        Assert.Equal(10, letters.Distinct().Count());
        Assert.All("TABLE", c => Assert.Contains(c, letters));
        // Every letter, extras included, comes from the current language's alphabet string.
        Assert.All(letters, c => Assert.Contains(c, game.GetLanguageString()));
        Assert.Equal(5, game.rowAnswer.transform.childCount);

        string extras = string.Concat(letters.Where(c => !"TABLE".Contains(c)));
        // The five extras fill all five slots, leaving every letter of TABLE in the rows.
        Tap(extras);
        Assert.DoesNotContain("_", Placed);
        WordProperties last = Letter('T');
        Vector3 at = last.transform.position;
        // With no empty slot, tapping T leaves it in its row at the same height.
        UnityHost.Tap(last.gameObject);
        Assert.False(last.placed);
        Assert.Equal(at.y, last.transform.position.y, 4);
        Assert.True(game.lombrizAnimator.GetBool("animar"));
        Assert.False(popup.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheKeyboardIsTheWordUpToLevel15ThenTwiceItBetween8And16()
    {
        Prefs(0, "_EN");
        // BuildGame is called without loading the scene, so Start never runs and updateLevel is
        // driven directly.
        BuildGame();
        int Keys(int level, string word)
        {
            PlayerPrefs.SetInt("pantalla_EN", game.numPartida = level); // as callDB hands it on
            game.updateLevel("a0001", "a0002", "a0002", "a0002", word);
            return game.letrasPosition.Length;
        }
        // At level 15 the keyboard is just the word: SUN gives 3 keys.
        Assert.Equal(3, Keys(15, "SUN"));
        // From level 16 it is twice the word's length, at least 8 and at most 16: SUN gives 2 × 3
        // = 6, raised to 8; GARDEN gives 12; CROCODILE gives 18, capped at 16.
        Assert.Equal(8, Keys(16, "SUN"));
        Assert.Equal(12, Keys(16, "GARDEN"));
        Assert.Equal(16, Keys(16, "CROCODILE"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void LeavingAndOpeningAgainRestoresTheLettersAndThePlacedOnes()
    {
        Play();
        Tap("I");
        string rows = Rows;
        // Leaving mid-level with "I" placed keeps saveIsPaused at 1, so the next Open restores
        // this board instead of starting over.
        SceneManager.LoadScene("MainMenu");
        UnityHost.Step(1);
        Assert.Equal(1, PlayerPrefs.GetInt("saveIsPaused"));

        Open();
        // 0.3 seconds lets any delayed placement finish before the restored board is checked.
        UnityHost.Run(0.3f);
        Assert.Equal(rows, Rows);
        Assert.Equal("TI___", Placed);
        WordProperties t = Letter('T', true), i = Letter('I', true);
        Assert.True(t.locked);
        Assert.False(i.locked);
        AssertOnSlot(t, 0.18f);
        AssertOnSlot(i, 0.18f);

        // The restored board plays on normally: the remaining letters complete TIGER and win.
        Tap("GER");
        Assert.True(popup.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("pantalla_EN"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AHintCostsFivePlacesARightLetterAndFreesTheSlotItLeaves()
    {
        Play();
        // TERGI fills every slot with a wrong word before the hint is bought.
        Tap("ERGI");
        UnityHost.Tap(help.gameObject);
        // A hint costs 5 coins: 50 - 5 = 45.
        Assert.Equal(45, PlayerPrefs.GetInt("coins"));
        Assert.Equal("45", coins.text);
        Assert.True(help.helpCoinsSound.isPlaying);
        // Two letters are locked, the free T and the hint's letter, and each sits in the slot
        // where the answer has it.
        WordProperties[] locked = Letters.Where(l => l.locked).ToArray();
        Assert.Equal(2, locked.Length);
        foreach (WordProperties l in locked)
        {
            Assert.Equal(l.myLetra, game.trueWord[System.Array.IndexOf(game.posible, l.myLetra)]);
            AssertOnSlot(l, 0.18f);
        }
        // On full slots the wrong letter goes back to its row and the hint's letter frees its slot.
        WordProperties back = Letters.Single(l => !l.placed);
        // Four slots are filled: the hint put its letter into a slot and freed the one that letter
        // had held, so the board is no longer full and the worm stops.
        Assert.Equal(4, game.posible.Count(p => p != null));
        Assert.False(game.lombrizAnimator.GetBool("animar"));
        // The letter the hint sent back fills the one free slot.
        UnityHost.Tap(back.gameObject);
        Assert.True(back.placed);
        Assert.DoesNotContain("_", Placed);

        // E taken back from slot 3 and placed in slot 1: the hint for slot 3 (seed 0) frees slot 1.
        Play();
        // Trace: GIER gives TGIER; taking back E and G gives T_I_R; tapping E fills the first free
        // slot, giving TEI_R.
        Tap("GIER");
        TakeBack('E');
        TakeBack('G');
        Tap("E");
        // Seed 0 makes the hint choose slot 3; it moves E there from slot 1, giving T_IER.
        Random.InitState(0);
        UnityHost.Tap(help.gameObject);
        Assert.Equal("T_IER", Placed);
        // G fills the freed slot 1, giving TGIER, which is not the answer, so there is no win.
        Tap("G");
        Assert.Equal("TGIER", Placed);

        // With 3 coins a 5-coin hint is refused: the toast shows, coins stay at 3 and nothing is
        // placed.
        Prefs(0, "_EN", 3);
        Open();
        UnityHost.Run(0.2f);
        UnityHost.Tap(help.gameObject);
        Assert.True(toast.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("coins"));
        Assert.Equal("3", coins.text);
        Assert.Equal("T____", Placed);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheQuestCountsTwoWinsPaysTwentyOnceAndStartsOver()
    {
        Prefs(0, "_EN");
        Open();
        // The quest shows progress as "wins/2" and a reward of 20.
        Assert.Equal("0/2", questCount.text);
        Assert.Equal("20", quest.Q1TxtcoinsQuest1.text);
        quest.WinLevel4Quest();
        // A frame runs after each win so the label picks up the new count.
        UnityHost.Step();
        Assert.Equal("1/2", questCount.text);
        Assert.False(quest.Q1boton1.interactable);
        quest.WinLevel4Quest();
        UnityHost.Step();
        Assert.Equal("2/2", questCount.text);
        Assert.True(quest.Q1boton1.interactable);
        // A third win does not go past 2: the label and ContQuest1 both stay at 2.
        quest.WinLevel4Quest();
        Assert.Equal("2/2", questCount.text);
        Assert.Equal(2, PlayerPrefs.GetInt("ContQuest1"));

        quest.AccionBoton1();
        // Claiming pays the reward once: 50 + 20 = 70.
        Assert.Equal(70, PlayerPrefs.GetInt("coins"));
        Assert.Equal("70", coins.text);
        UnityHost.Step();
        Assert.False(claim.activeSelf);
        // A hint bought after the reward spends from the new total.
        UnityHost.Tap(help.gameObject);
        // The hint spends from the claimed total: 70 - 5 = 65.
        Assert.Equal(65, PlayerPrefs.GetInt("coins"));

        quest.ReiniciarQuestSeguidos();
        UnityHost.Step(); // reset on the loaded screen
        Assert.True(claim.activeSelf);
        Assert.False(quest.Q1boton1.interactable);
        // Reopening the scene reads the reset count, 0/2, with the claim button visible but not
        // usable.
        Open();
        Assert.Equal("0/2", questCount.text);
        Assert.True(claim.activeSelf);
        Assert.False(quest.Q1boton1.interactable);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AfterTheScreenTurnsPlacedLettersStandOnTheirSlotsAgain()
    {
        Play();
        // The hint locks one letter besides T, and one tap places a third letter, so three placed
        // letters must follow the slots.
        UnityHost.Tap(help.gameObject);
        WordProperties hinted = Letters.Single(l => l.locked && l.myLetra != "T"), tapped = Letters.First(l => !l.placed);
        UnityHost.Tap(tapped.gameObject);
        int fired = 0;
        // The handler is attached after setup; three frames with no change in screen size must not
        // raise it.
        ScreenTracker.i.OnScreenResized += () => fired++;
        UnityHost.Step(3);
        Assert.Equal(0, fired);

        // The screen turns and the layout spreads the slots out.
        UnityHost.SetScreen(1280, 720);
        // The slots are moved by hand to new, spread-out positions, which the placed letters must
        // follow on the next frames.
        for (int j = 0; j < 5; j++) game.wordPosition[j].transform.position = new Vector3(j - 2, -1, 0);
        // The position of a letter still in its row is taken before the frames run, to check that
        // the resize leaves it where it was.
        Vector3 home = Letters.First(l => !l.placed).transform.position;
        UnityHost.Step(5);

        // One resize raises the event exactly once over the five frames.
        Assert.Equal(1, fired);
        AssertOnSlot(Letter('T', true), 0.16f);
        AssertOnSlot(hinted, 0.16f);
        AssertOnSlot(tapped, 0.16f);
        Assert.Equal(home.x, Letters.First(l => !l.placed).transform.position.x, 4);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void EachLanguageHasItsOwnLevelCounterWhichWrapsAtItsMaximum()
    {
        // Language ID 1 with suffix "_ES" plays the Spanish word for level 1, and the screen name
        // has no suffix.
        Prefs(1, "_ES");
        Open();
        Assert.Equal("TIGRE", PlayerPrefs.GetString("word"));
        Assert.Contains("[analytics] hit t=screenview&cd=Puzzle Play 1", Log);
        UnityHost.Run(0.2f);
        // T is placed for free, so tapping IGRE completes TIGRE.
        Tap("IGRE");
        // The Spanish win moves the unsuffixed counter to 2 and leaves the English one at 1.
        Assert.Equal(2, PlayerPrefs.GetInt("pantalla"));
        Assert.Equal(1, PlayerPrefs.GetInt("pantalla_EN"));

        Open();
        // Spanish level 2 is PIANO, with picture a0003.
        Assert.Equal("PIANO", string.Concat(game.trueWord));
        Assert.Equal("a0003", game.imagen1.sprite.name);

        Prefs(0, "_EN");
        // Starting one level below the English maximum gives DOG; winning it sets the counter to
        // the maximum, and the next Open wraps it to 1 and deals TIGER again.
        PlayerPrefs.SetInt("pantalla_EN", Constants.maxIdLevel_EN - 1);
        Open();
        Assert.Equal("DOG", string.Concat(game.trueWord));
        Tap("DOG");
        Assert.True(popup.activeSelf);
        Assert.Equal(Constants.maxIdLevel_EN, PlayerPrefs.GetInt("pantalla_EN"));
        Open();
        Assert.Equal(1, PlayerPrefs.GetInt("pantalla_EN"));
        Assert.Equal("TIGER", string.Concat(game.trueWord));
        Assert.Empty(UnityHost.Errors);
    }
}
