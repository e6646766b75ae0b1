using UnityEngine;

public class Constants : MonoBehaviour
{
    public static string URLPlayStore
    {
        get { return "https://play.google.com/store/apps/details?id=com.example.picturequiz"; }
    }
    public static int minScreenAd = 3;
    public static int maxIdLevel_ES = 187;

    public static int maxIdLevel_EN = 174; //valor del idlevel maximo que existe en la base de datos de Inglés

    public static int maxIdLevel_FR = 137;

    public static int maxIdLevel_PT = 128;


    public static int maxIdLevel_RU = 141;


    public static int maxIdLevel_DE = 120;

    public static int initialCoins = 50;

    public static int helpCoinCost = 5;


    public static int coinsWin = 35;

    public static int coinsWinQuest1 = 20;

    public static int EasyKeyboardMax = 15; //maximum letters to show in a keyboard

    public static int initialHelpStage = 15;

    public static int InterstitialStages = 1;  //this corresponds to the frecuency of showing an New Gaame Interstitial, in stages completed 

    //==========DEBUG DATA===
    public static bool debugMode = false;

    public static int idDevice =0;

    public static string[] adMobTestingDevices = new string[] {
      "TEST_DEVICE_ID_1",
      "TEST_DEVICE_ID_2"
    };
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
