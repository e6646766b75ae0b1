// Trivia: question, answers, help. The trivia scene's objects built as
// the scene holds them: dbTest reads src/bbdd.db in the "language" suffix and TriviaGame places the
// answers; CheckCorrect, ExecuteHelp and Help.onHelp called as their buttons call them; MoneyManager's
// stage prize. Then the rules they rest on: the answer shuffle, the two answers help removes, the prize
// after help and wrong tries.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>
/// Each test builds the trivia scene with Build, then calls the handlers as the buttons would.
/// </summary>
public class TriviaTests : GameTest
{
    TriviaGame trivia;
    MoneyManager money;
    Help help;
    GameObject popup;

    static Text NewText(string name) { return Make(name, typeof(Text)).GetComponent<Text>(); }

    /// <summary>
    /// The prefs are set before the one frame that starts the components; language picks the
    /// database suffix, pantalla the level, coinsTotal the starting coins.
    /// </summary>
    void Build(string language = "_ES", int level = 1, int coins = 30)
    {
        PlayerPrefs.SetString("language", language);
        PlayerPrefs.SetInt("pantalla", level);
        PlayerPrefs.SetInt("coinsTotal", coins);
        trivia = Make("GameController", typeof(dbTest), typeof(TriviaGame)).GetComponent<TriviaGame>();
        trivia.respuestas = Enumerable.Range(0, 4).Select(i => Make("Answer" + i, typeof(Image), typeof(Button))).ToArray();
        // Five texts for four answers: the fifth shows the question's category.
        trivia.textoRespuestas = Enumerable.Range(0, 5).Select(i => NewText("AnswerText" + i)).ToArray();
        trivia.preguntaText = NewText("Question");
        trivia.popUP = popup = Make("PopUp");
        popup.SetActive(false);
        money = Make("MoneyManager", typeof(MoneyManager)).GetComponent<MoneyManager>();
        money.coinsTotalText = NewText("CoinsTotal");
        money.coinsStageText = NewText("CoinsStage");
        help = Make("HelpButton", typeof(Image), typeof(Button), typeof(Help)).GetComponent<Help>();
        help.respuestas = trivia.respuestas;
        UnityHost.Step();
    }

    string[] Answers { get { return trivia.textoRespuestas.Take(4).Select(t => t.text).ToArray(); } }
    Image Img(int i) { return trivia.respuestas[i].GetComponent<Image>(); }
    Button Btn(int i) { return trivia.respuestas[i].GetComponent<Button>(); }
    /// <summary>
    /// A removed answer is red with its button disabled; an untouched one is white with its button
    /// enabled.
    /// </summary>
    bool Removed(int i) { return Img(i).color.Equals(Color.red) && !Btn(i).enabled; }
    bool Untouched(int i) { return Img(i).color.Equals(Color.white) && Btn(i).enabled; }

    // The help button's two listeners.
    void PressHelp() { trivia.ExecuteHelp(); help.onHelp(); }

    // The right answer swapped with the one at its place: the others stay where they were.
    static void AssertSwapped(string[] words, string[] shown)
    {
        // For example, words A,B,C,D shown as C,B,A,D gives p = 2, and swapping places 0 and 2 of
        // the words gives exactly what is shown.
        int p = Array.IndexOf(shown, words[0]);
        Assert.True(p >= 0);
        string[] expected = (string[])words.Clone();
        expected[0] = words[p];
        expected[p] = words[0];
        Assert.Equal(expected, shown);
    }

    [Fact]
    public void LoadsTheLevelsQuestionInTheChosenLanguage()
    {
        // The seed fixes where the right answer lands; AssertSwapped holds for any place.
        Random.InitState(7);
        Build(level: 4);
        AssertSwapped(new[] { "Azul", "Verde", "Rojo", "Amarillo" }, Answers);
        Assert.Equal("Naturaleza", trivia.textoRespuestas[4].text);
        Assert.Equal("¿De qué color es el cielo en un día despejado?", trivia.preguntaText.text);
        // Level 4 in Spanish, and before any try the stage prize shows 20.
        Assert.Equal("20", money.coinsStageText.text);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheRightAnswerAtTheFirstTryPaysTwentyAndOpensTheNextQuestion()
    {
        Build(coins: 30);
        Assert.Equal("30", money.coinsTotalText.text);
        int right = Array.IndexOf(Answers, "París");
        // A right answer at the first try pays 30 + 20 = 50, turns green, opens the popup and
        // moves pantalla on to level 2.
        trivia.CheckCorrect(right);
        Assert.Equal(50, PlayerPrefs.GetInt("coinsTotal"));
        Assert.Equal("50", money.coinsTotalText.text);
        Assert.Equal(Color.green, Img(right).color);
        Assert.True(popup.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("pantalla"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AWrongAnswerTurnsRedDisablesItsButtonAndLeavesNoPrize()
    {
        Build(coins: 30);
        // The next place modulo 4 always differs from the right one.
        int right = Array.IndexOf(Answers, "París"), wrong = (right + 1) % 4;
        trivia.CheckCorrect(wrong);
        Assert.True(Removed(wrong));
        Assert.All(Enumerable.Range(0, 4).Where(i => i != wrong), i => Assert.True(Untouched(i)));
        // One wrong try drops the stage prize to 0, keeps the popup closed and the level
        // unchanged.
        Assert.Equal("0", money.coinsStageText.text);
        Assert.False(popup.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("pantalla"));

        // The right answer still turns green and opens the popup, but the total stays 30.
        trivia.CheckCorrect(right);
        Assert.Equal(30, PlayerPrefs.GetInt("coinsTotal"));
        Assert.Equal("30", money.coinsTotalText.text);
        Assert.Equal(Color.green, Img(right).color);
        Assert.True(popup.activeSelf);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void HelpRemovesTwoWrongAnswersAndLowersThePrizeToTen()
    {
        Build(coins: 30);
        // Help lowers the prize to 10, hides its own button and removes exactly two answers, never
        // the right one; a right answer then pays 30 + 10 = 40.
        PressHelp();
        Assert.Equal("10", money.coinsStageText.text);
        Assert.False(help.gameObject.activeSelf);
        int right = Array.IndexOf(Answers, "París");
        Assert.True(Untouched(right));
        Assert.Equal(2, Enumerable.Range(0, 4).Count(Removed));

        trivia.CheckCorrect(right);
        Assert.Equal(40, PlayerPrefs.GetInt("coinsTotal"));
        Assert.Equal("40", money.coinsTotalText.text);
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void TheRightAnswerGoesToEveryPlaceAndIsTheOneCountedRight()
    {
        Build();
        string[] words = { "w1", "w2", "w3", "w4" };
        var places = new HashSet<int>();
        // Forty seeds put the right answer at every place; its colour is reset each time so the
        // next green check is not a leftover.
        for (int seed = 0; seed < 40; seed++)
        {
            Random.InitState(seed);
            trivia.updateText(words[0], words[1], words[2], words[3], "cat", "q");
            AssertSwapped(words, Answers);
            Assert.Equal("cat", trivia.textoRespuestas[4].text);
            int right = Array.IndexOf(Answers, "w1");
            places.Add(right);
            trivia.CheckCorrect(right);
            Assert.Equal(Color.green, Img(right).color);
            Img(right).color = Color.white;
        }
        Assert.Equal(new[] { 0, 1, 2, 3 }, places.OrderBy(p => p));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void HelpNeverTouchesTheRightAnswerWhateverTheDraws()
    {
        Build();
        for (int seed = 0; seed < 60; seed++)
        {
            Random.InitState(seed);
            trivia.updateText("w1", "w2", "w3", "w4", "cat", "q");
            // Colours and buttons are reset each loop because the marks from the previous help
            // stay; after help exactly one wrong answer is still untouched.
            for (int i = 0; i < 4; i++) { Img(i).color = Color.white; Btn(i).enabled = true; }
            trivia.ExecuteHelp();
            int right = Array.IndexOf(Answers, "w1");
            Assert.True(Untouched(right));
            Assert.Equal(2, Enumerable.Range(0, 4).Count(Removed));
            Assert.Equal(1, Enumerable.Range(0, 4).Count(i => i != right && Untouched(i)));
        }
    }

    [Fact]
    public void AfterAWrongTryHelpInEitherOrderLeavesNoPrize()
    {
        Build(coins: 30);
        int right = Array.IndexOf(Answers, "París");
        // A wrong try and then help: the prize stays 0 and the total stays 30.
        trivia.CheckCorrect((right + 1) % 4);
        help.onHelp();
        Assert.Equal("0", money.coinsStageText.text);
        trivia.CheckCorrect(right);
        Assert.Equal(30, PlayerPrefs.GetInt("coinsTotal"));

        // A fresh host and scene for the other order: help first shows 10, then a wrong try drops
        // it to 0.
        UnityHost.Reset(Src, Saves);
        Build(coins: 30);
        right = Array.IndexOf(Answers, "París");
        help.onHelp();
        Assert.Equal("10", money.coinsStageText.text);
        trivia.CheckCorrect((right + 1) % 4);
        Assert.Equal("0", money.coinsStageText.text);
        trivia.CheckCorrect(right);
        Assert.Equal(30, PlayerPrefs.GetInt("coinsTotal"));
        Assert.Equal("30", money.coinsTotalText.text);
    }
}
