/*
 * Runs one-time setup in Start: it initializes GAManager, hides the privacy object for non-EU
 * users and seeds PlayerPrefs on first launch. On that launch it also maps the device language to
 * a language index and may show the cookies object. ResetTecladov15 and FirstTime each guard their
 * block until the flag is written as 1.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using Mono.Data.Sqlite;

public class FirstInit : MonoBehaviour
{

    private string nativeLanguage;
    public GameObject cookies;
    public bool isEU;
    public GameObject privacy;
    static Dictionary<string, int> gm;

    // Start is called before the first frame update
    void Start()
    {
        GAManager.Initialize();

        // isEU is public but is overwritten here, so an Inspector value doesn't survive Start.
        // When it is false the privacy object is deactivated; otherwise its state is left as it
        // is.
        isEU = EuUserCheck.isEuUser;
        if (!isEU)
        {
            privacy.SetActive(false);
        }

        if (PlayerPrefs.GetInt("ResetTecladov15", 0) == 0)
        {
            PlayerPrefs.SetInt("saveIsPaused", 0);
            
             PlayerPrefs.SetInt("ResetTecladov15", 1);
            
        }




        if (PlayerPrefs.GetInt("FirstTime", 0) == 0)

        {
            PlayerPrefs.SetInt("interstitial", 1);
            PlayerPrefs.SetInt("coins", Constants.initialCoins);
            // Level counters start at 1, one key per language suffix plus the bare key pantalla.
            PlayerPrefs.SetInt("pantalla", 1);
            PlayerPrefs.SetInt("pantalla_EN", 1);
            PlayerPrefs.SetInt("pantalla_PT", 1);
            PlayerPrefs.SetInt("pantalla_FR", 1);
            PlayerPrefs.SetInt("pantalla_RU", 1);
            PlayerPrefs.SetInt("pantalla_DE", 1);


            // Get native device language
            nativeLanguage = string.Empty + Application.systemLanguage;

            Debug.Log(nativeLanguage);

            // The Language Manager object must exist in the scene on a first launch, because the
            // result of Find is used without a null check.
            GameObject languageID   = GameObject.Find("Language Manager");
            LanguageManager idioma = languageID.GetComponent<LanguageManager>();
            //ESTE SWITCH HACE CAMBIAR EL IDIOMA DE INICIO POR DEFAULT SEGÚN SEA EL IDIOMA NATIVO DEL USUARIO EN PARTICULAR
            switch (nativeLanguage)
            {
                // The enum name of Application.systemLanguage is matched. For example, "Spanish"
                // sends 1 to both SetIdioma and SetLanguageSufix, and any unlisted language gets
                // 0.
                case "English":
                    idioma.SetIdioma(0);
                    idioma.SetLanguageSufix(0);
                    break;
                case "Spanish":
                    idioma.SetIdioma(1);
                    idioma.SetLanguageSufix(1);
                    break;
                case "French":
                     idioma.SetIdioma(2);
                     idioma.SetLanguageSufix(2);
                    break;
                case "German":
                    idioma.SetIdioma(3);
                    idioma.SetLanguageSufix(3);
                    break;
                case "Portuguese":
                    idioma.SetIdioma(4);
                    idioma.SetLanguageSufix(4);
                    break;
                case "Russian":
                    idioma.SetIdioma(5);
                    idioma.SetLanguageSufix(5);
                    break;
                case "Italian":
                    idioma.SetIdioma(10);
                    idioma.SetLanguageSufix(10);
                    break;
                case "Ukrainian":
                    idioma.SetIdioma(14);
                    idioma.SetLanguageSufix(14);
                    break;
                default:
                    idioma.SetIdioma(0);
                    idioma.SetLanguageSufix(0);
                    break;



            }

            //Finally we set this init flag to 1
            PlayerPrefs.SetInt("FirstTime", 1);
            Debug.Log("el currentlanguage es" + idioma.currentLanguage);
            // currentLanguage is read after the switch, so this check sees the newly chosen
            // language. The values 6, 7 and 15 skip activating cookies.
            if (idioma.currentLanguage != 6 && idioma.currentLanguage != 15 && idioma.currentLanguage !=7)
            {
                Debug.Log("estoy activando este objeto");
                cookies.SetActive(true);
            }



        }

        


    }

    // Update is called once per frame
    void Update()
    {
        

    }
}
