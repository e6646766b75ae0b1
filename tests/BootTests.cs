// The start: the boot through the real classes: the krakens attached
// by their [RuntimeInitializeOnLoadMethod]s, KrakenController's stages, cargarapida, FirstInit.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
    void Boot(string culture)
    {
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo(culture);
        UnityHost.Scenes["Boot"] = Player.BuildBootScene;
        UnityHost.Boot("Boot");
    }

    [Fact]
    public void FirstStartRunsTheStagesInOrderThenLoadsTheMainMenu()
    {
        Boot("en-US");
        UnityHost.Step(2);
        Assert.NotNull(Kraken.VersionCode.settings);
        Assert.False(KrakenController.KrakenFinished);
        Assert.Null(GameObject.Find("GDPR(Clone)"));

        Assert.True(UnityHost.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 10));
        Assert.True(KrakenController.KrakenFinished);
        Assert.True(Time.time >= 3f);
        Assert.Contains(Log, l => l.Contains("showing a full-screen ad"));
        Assert.Contains("[analytics] tracking started", Log);
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("interstitial"));
        foreach (string level in new[] { "pantalla", "pantalla_EN", "pantalla_FR", "pantalla_DE", "pantalla_PT", "pantalla_RU" })
            Assert.Equal(1, PlayerPrefs.GetInt(level));
        Assert.Equal(0, PlayerPrefs.GetInt("languageID"));
        Assert.Equal("_EN", PlayerPrefs.GetString("language"));
        Assert.Empty(UnityHost.Errors);
    }

    [Fact]
    public void AnEuDeviceWaitsForConsentAndASecondStartAsksNothing()
    {
        Boot("es-ES");
        UnityHost.Run(5);
        Assert.False(KrakenController.KrakenFinished);
        Assert.Equal("Boot", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("languageID"));
        Assert.True(GameObject.Find("Cookies").activeSelf);
        Assert.True(GameObject.Find("Privacy").activeSelf);
        GameObject.Find("Privacy").SendMessage("SetPrivacy"); // tapped while the first popup waits

        GameObject.Find("GDPR(Clone)").SendMessage("Accept");
        Assert.True(UnityHost.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 10));
        Assert.Equal(2, PlayerPrefs.GetInt("gdprconfig"));

        PlayerPrefs.SetInt("coins", 70);
        UnityHost.Reset(Src, Saves);
        Boot("es-ES");
        UnityHost.Step(2);
        Assert.Null(GameObject.Find("GDPR(Clone)"));
        Assert.Null(GameObject.Find("Cookies"));
        Assert.True(UnityHost.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 10));
        Assert.Equal(70, PlayerPrefs.GetInt("coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("gdprconfig"));
    }
}
