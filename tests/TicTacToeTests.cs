// Tic-tac-toe against the phone: the board scene (LogicController, GameController,
// cells pos0..pos8 tagged "0".."8" with PutxoOnScreen, click sounds, victory animators with AnimControl,
// the end popup with winDrawController and CanvasTranslator), played by taps; then the rules.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The board's objects are built in Board and shared by the game and rule tests through the helpers
/// at the end.
/// </summary>
public class TicTacToeTests : GameTest
{
    protected LogicController L;
    protected GameController G;
    protected GameObject[] Cells = new GameObject[9];
    protected GameObject Padre, PopUp;
    protected Text DrawText;
    /// <summary>
    /// L.XO gets { X, O }, so the player's marks are sprite X and the phone's are sprite O; tests
    /// compare cell sprites by reference.
    /// </summary>
    protected readonly Sprite X = new Sprite { name = "X" }, O = new Sprite { name = "O" };

    /// <summary>
    /// The seed fixes the phone's random choices, and the four prefs set the IQ and the win, draw
    /// and loss totals that a finished game updates.
    /// </summary>
    protected void Board(int seed, int iq = 0, int won = 0, int drawn = 0, int lost = 0)
    {
        Random.InitState(seed);
        PlayerPrefs.SetInt("IQPlayer", iq);
        PlayerPrefs.SetInt("totalWin", won);
        PlayerPrefs.SetInt("totalDraw", drawn);
        // The tests show that after a game IQPlayer equals 3 × wins + draws − losses: 3 wins, 1
        // draw and 7 losses give 3 × 3 + 1 − 7 = 3.
        PlayerPrefs.SetInt("totalLose", lost);
        Make("LanguageManager", typeof(LanguageManager));
        Padre = Make("Board");
        L = Make("LogicController", typeof(LogicController)).GetComponent<LogicController>();
        L.XO = new[] { X, O };
        // Win markers are created under padre (Padre here); tests find them as "XWin(Clone)" or
        // "OWin(Clone)" children at the winning cells' positions.
        L.xWin = UnityHost.Asset(() => Make("XWin", typeof(SpriteRenderer)));
        L.oWin = UnityHost.Asset(() => Make("OWin", typeof(SpriteRenderer)));
        L.padre = Padre;
        G = Make("GameController", typeof(GameController)).GetComponent<GameController>();
        for (int i = 0; i < 9; i++)
        {
            Cells[i] = Make("pos" + i, typeof(SpriteRenderer), typeof(PutxoOnScreen));
            // Each cell is tagged with its index, from "0" to "8".
            Cells[i].tag = i.ToString();
            // Row-major layout: x = i % 3 - 1 and y = 1 - i / 3, so cell 0 is at (-1, 1), cell 5
            // at (1, 0) and cell 8 at (1, -1).
            Cells[i].transform.position = new Vector3(i % 3 - 1, 1 - i / 3, 0);
            Cells[i].GetComponent<PutxoOnScreen>().position = i;
        }
        Make("AudioClick1", typeof(AudioSource));
        Make("AudioClick2", typeof(AudioSource));
        PopUp = Make("PopUpEnd", typeof(winDrawController));
        GameObject text = Make("EndText", typeof(Text), typeof(CanvasTranslator));
        text.transform.SetParent(PopUp.transform);
        // The end text uses nameID "popUpWin"; the tests expect "Level complete!" after a win and
        // "Draw!" after a draw.
        text.GetComponent<CanvasTranslator>().nameID = "popUpWin";
        DrawText = text.GetComponent<Text>();
        PopUp.GetComponent<winDrawController>().drawText = DrawText;
        PopUp.SetActive(false);
        // The three victory animators start disabled; a test reads an enabled Animator as playing,
        // and each one's AnimControl opens the end popup.
        foreach (string name in new[] { "VictoriaX", "VictoriaXO", "Victoria01" })
        {
            GameObject v = Make(name, typeof(Animator), typeof(AnimControl));
            v.GetComponent<Animator>().enabled = false;
            v.GetComponent<AnimControl>().popUP = PopUp;
        }
        // One frame runs so every script's Start sees the fully wired board.
        UnityHost.Step();
    }

    protected SpriteRenderer R(int i) => Cells[i].GetComponent<SpriteRenderer>();
    protected Sprite SpriteAt(int i) => R(i).sprite;
    protected bool Sounding(string name) => GameObject.Find(name).GetComponent<AudioSource>().isPlaying;
    protected bool Animating(string name) => GameObject.Find(name).GetComponent<Animator>().enabled;
}

public class TicTacToeGameTests : TicTacToeTests
{
    /// <summary>
    /// Half a second after the tap gives the phone's reply time to land.
    /// </summary>
    void Tap(int i) { UnityHost.Tap(Cells[i]); UnityHost.Run(0.5f); }
    int Marks(Sprite s) => Enumerable.Range(0, 9).Count(i => SpriteAt(i) == s);

    [Fact]
    public void TappingAFreeCellPutsXThenThePhoneAnswersHalfASecondLater()
    {
        Board(5);
        // Time is not advanced, so the player's X shows at once while the phone's O has not been
        // placed yet.
        UnityHost.Tap(Cells[4]);
        Assert.Same(X, SpriteAt(4));
        Assert.True(Sounding("AudioClick1") && !L.playerCanPlay);
        UnityHost.Tap(Cells[0]);                       // the phone is to play
        Assert.Null(SpriteAt(0));
        // After 24 frames there is still no O; it appears on the 25th.
        UnityHost.Step(24);
        Assert.Equal(0, Marks(O));
        UnityHost.Step();
        Assert.True(Marks(O) == 1 && Sounding("AudioClick2"));
        int o = Enumerable.Range(0, 9).First(i => SpriteAt(i) == O);
        Assert.NotEqual(4, o);
        // The grid stores 2 for the phone's cells, and the player's turn comes back with the O.
        Assert.Equal(2, L.gridContent[o]);
        Assert.True(L.playerCanPlay);
        // Tapping a taken cell changes neither its sprite nor its grid entry.
        UnityHost.Tap(Cells[4]);                       // taken cells do nothing
        UnityHost.Tap(Cells[o]);
        Assert.Same(O, SpriteAt(o));
        int free = Enumerable.Range(0, 9).First(i => L.gridContent[i] == 0);
        Tap(free);
        Assert.Same(X, SpriteAt(free));
        Assert.Equal(2, Marks(O));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ThePlayersLineWinsShowsTheWinSpritesAndStopsThePhone()
    {
        // Seed 3 with 2 wins, 1 draw and 7 losses: the phone's replies avoid the top row, so X on
        // 1, 2 and then 0 completes it.
        Board(3, 0, 2, 1, 7);
        Tap(1); Tap(2); UnityHost.Tap(Cells[0]);
        // The three winning cells lose their sprites and get XWin markers at y = 1, x = -1, 0 and
        // 1.
        foreach (int i in new[] { 0, 1, 2 }) Assert.Null(SpriteAt(i));
        Transform[] wins = Padre.transform.Cast<Transform>().ToArray();
        Assert.All(wins, t => { Assert.Equal("XWin(Clone)", t.name); Assert.Equal(1f, t.position.y); });
        Assert.Equal(new[] { -1f, 0f, 1f }, wins.Select(t => t.position.x).OrderBy(x => x));
        Assert.Equal(3, PlayerPrefs.GetInt("totalWin"));
        // Wins go from 2 to 3, so IQPlayer is 3 × 3 + 1 − 7 = 3.
        Assert.Equal(3 * 3 + 1 - 7, PlayerPrefs.GetInt("IQPlayer"));
        Assert.True(Animating("VictoriaX") && Animating("VictoriaXO") && !Animating("Victoria01"));
        UnityHost.Run(1);
        // After the win taps do nothing: the O count stays 2 and cell 5 stays empty.
        Tap(5);
        Assert.Equal(2, Marks(O));
        Assert.Null(SpriteAt(5));
        // One loop event with a count of 1 ends VictoriaX's animation and opens the popup with the
        // win text.
        GameObject.Find("VictoriaX").SendMessage("xLoops", 1);
        UnityHost.Step();
        Assert.Equal("Level complete!", DrawText.text);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ThePhonesLineLosesAndLocksTheBoard()
    {
        Board(1, 0, 2, 1, 7);
        Tap(8); Tap(1); Tap(2);
        // With seed 1 the phone fills the middle row, 3, 4 and 5, while the player holds 1, 2 and
        // 8.
        Assert.Equal(new[] { 0, 1, 1, 2, 2, 2, 0, 0, 1 }, L.gridContent);
        Assert.Equal(3, Padre.transform.Cast<Transform>().Count(t => t.name == "OWin(Clone)" && t.position.y == 0));
        Assert.Equal(8, PlayerPrefs.GetInt("totalLose"));
        // Losses go from 7 to 8, so IQPlayer is 2 × 3 + 1 − 8 = -1.
        Assert.Equal(6 + 1 - 8, PlayerPrefs.GetInt("IQPlayer"));
        Assert.True(Animating("Victoria01") && !Animating("VictoriaX") && !L.playerCanPlay);
        Tap(0);
        Assert.Null(SpriteAt(0));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AFullBoardWithNoLineIsADrawAndTheEndPopupSaysSo()
    {
        // IQ 100 with 33 wins, 1 draw and no losses; the taps and the phone's replies with seed 0
        // fill the board without a line.
        Board(0, 100, 33, 1, 0);
        foreach (int i in new[] { 2, 0, 5, 7 }) Tap(i);
        Assert.False(G.draw);
        // The ninth mark is the player's, so the draw is decided at once with no phone reply to
        // wait for.
        UnityHost.Tap(Cells[4]);
        Assert.Equal(new[] { 1, 2, 1, 2, 1, 1, 2, 1, 2 }, L.gridContent);
        Assert.True(G.draw);
        Assert.Equal(2, PlayerPrefs.GetInt("totalDraw"));
        // Draws go from 1 to 2, so IQPlayer is 33 × 3 + 2 − 0 = 101.
        Assert.Equal(101, PlayerPrefs.GetInt("IQPlayer"));
        Assert.True(Animating("VictoriaX"));
        GameObject v = GameObject.Find("VictoriaX");
        // With a loop count of 3, the third loop event stops the animation and opens the popup
        // with the draw text.
        for (int i = 0; i < 3; i++) v.SendMessage("xLoops", 3);   // the animation's loop events
        UnityHost.Step();
        Assert.True(PopUp.activeSelf);
        Assert.Equal("Draw!", DrawText.text);
        Assert.Empty(UnityHost.Errors);
    }
}

public class TicTacToeRuleTests : TicTacToeTests
{
    /// <summary>
    /// The eight winning lines as cell triples: three rows, three columns, two diagonals.
    /// </summary>
    static readonly int[][] Lines = "012 345 678 036 147 258 048 246".Split(' ').Select(Grid).ToArray();

    /// <summary>
    /// One digit per cell: 0 for empty, 1 for the player, 2 for the phone; "120210000" puts the
    /// player on 0 and 4 and the phone on 1 and 3.
    /// </summary>
    static int[] Grid(string g) => g.Select(c => c - '0').ToArray();
    int Choose(string g) { L.gridContent = Grid(g); return L.doMoveArtificialIdiot(); }
    /// <summary>
    /// Repeats the phone's choice 300 times on the same board, with the random sequence running on
    /// between calls, and counts the choices that pass the test.
    /// </summary>
    int Count(string g, System.Func<int, bool> what) => Enumerable.Range(0, 300).Count(_ => what(Choose(g)));

    [Fact]
    public void IsFinishedFindsEveryLineForEitherSideADrawAndAnOpenGame()
    {
        Board(0);
        // For each side, each line and each cell of that line as the last move, isFinished must
        // report that side, add three markers at the line's cells and clear the line's sprites.
        foreach (int p in new[] { 1, 2 })
            foreach (int[] line in Lines)
                foreach (int cell in line)
                {
                    L.gridContent = new int[9];
                    foreach (int i in line) { L.gridContent[i] = p; R(i).sprite = X; }
                    // Markers already made are skipped, so only the ones from this call are
                    // checked.
                    int before = Padre.transform.childCount;
                    Assert.Equal(p, L.isFinished(cell));
                    Transform[] made = Padre.transform.Cast<Transform>().Skip(before).ToArray();
                    Assert.Equal(line.Select(i => Cells[i].transform.position), made.Select(t => t.position));
                    Assert.All(made, t => Assert.Equal(p == 1 ? "XWin(Clone)" : "OWin(Clone)", t.name));
                    Assert.All(line, i => Assert.Null(SpriteAt(i)));
                }
        int wins = Padre.transform.childCount;
        L.gridContent = Grid("120210000");
        // With four moves and no line, isFinished returns -1 for any of the cells played.
        L.moves = 4;
        Assert.All(new[] { 0, 1, 3, 4 }, i => Assert.Equal(-1, L.isFinished(i)));   // the cell just played
        L.gridContent = Grid("121211212");
        L.moves = 9;
        // A full board with no line returns 0 from every cell and adds no markers.
        Assert.All(Enumerable.Range(0, 9), i => Assert.Equal(0, L.isFinished(i)));
        Assert.Equal(wins, Padre.transform.childCount);
        L.gridContent = Grid("121212211");
        // The diagonal 0-4-8 is the player's, so the ninth move counts as a win, not a draw.
        Assert.Equal(1, L.isFinished(8));              // a line on the ninth move is a win
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void ThePhoneWinsIfItCanBlocksFromIQ100AndElsePlaysAFreeCell()
    {
        Board(0, 250);
        // IQ 250 gives IQK 1 and IQ 40 gives 0.4, so in these cases IQK is IQ / 100 capped at 1.
        Assert.Equal(1f, L.IQK);
        Assert.Equal(2, Choose("220110001"));          // its own line first, not the block at 5
        // The phone completes its own line: column 1-4-7 here, then diagonal 0-4-8, then diagonal
        // 2-4-6.
        Assert.Equal(7, Choose("121120000"));
        Assert.Equal(8, Choose("210021000"));
        Assert.Equal(2, Choose("100021200"));
        // With no line of its own, the phone blocks the player's two: row 3-4-5, column 2-5-8,
        // diagonal 0-4-8, diagonal 2-4-6.
        Assert.Equal(5, Choose("200110000"));          // the player's two in a row, column, diagonals
        Assert.Equal(5, Choose("201000001"));
        Assert.Equal(8, Choose("102010000"));
        Assert.Equal(6, Choose("021010000"));
        Assert.True(Count("000010000", c => c % 2 == 0 && c != 4) > 200);   // corners when the centre is taken
        // At full IQ the block at 2 is played in all 300 tries.
        Assert.Equal(300, Count("110020000", c => c == 2));

        // Each IQ level gets a freshly reset host and board with the same seed 0.
        UnityHost.Reset(Src, Saves);
        Board(0, 40);
        Assert.Equal(0.4f, L.IQK);
        int blocksAt40 = Count("110020000", c => c == 2);
        UnityHost.Reset(Src, Saves);
        Board(0, 0);
        int blocksAt0 = Count("110020000", c => c == 2);
        // Lower IQ blocks less often: at IQ 0 it still blocks at least once, and at IQ 40 it
        // blocks at least 50 more times than at IQ 0 but not every time.
        Assert.InRange(blocksAt0, 1, blocksAt40 - 50);
        Assert.InRange(blocksAt40, blocksAt0 + 50, 299);
        // Whatever it chooses, the phone's move is always a free cell index.
        Assert.Equal(300, Count("110020000", c => c >= 0 && L.gridContent[c] == 0));
        Assert.InRange(Count("000000000", c => c == 4), 120, 200);          // the centre about half the time
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AnimControlStopsItsAnimationAfterTheGivenLoops()
    {
        Board(0);
        GameObject v = GameObject.Find("VictoriaXO");
        Animator a = v.GetComponent<Animator>();
        a.enabled = true;
        v.SendMessage("xLoops", 3);
        v.SendMessage("xLoops", 3);
        Assert.True(a.enabled && !PopUp.activeSelf);
        v.SendMessage("xLoops", 3);
        Assert.True(!a.enabled && PopUp.activeSelf);
        a.enabled = true;
        // As the assertions show, Loops(4) leaves the animator running while Loops(3), matching
        // the three counted loops, stops it.
        v.SendMessage("Loops", 4);                     // counts nothing itself
        Assert.True(a.enabled);
        v.SendMessage("Loops", 3);
        Assert.False(a.enabled);
        Assert.Empty(UnityHost.Errors);
    }
}
