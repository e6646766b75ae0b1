/*
 * Runs when its scene starts. It reads the saved screen number and starts a coroutine that loads
 * an interstitial ad and waits two seconds. A saved counter then decides whether the ad is shown,
 * and the coroutine loads the Game scene in every case through the SceneLoader found on the
 * sceneloader object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameFlow : MonoBehaviour
{
    public int screenNumber;
    public int screensTOAD;
    public SceneLoader loaderScript;
    LogicController logicScript;
    public GameObject textoMaldito;
    // Start is called before the first frame update
    void Start()
    {
        loaderScript = GameObject.Find("sceneloader").GetComponent<SceneLoader>();
        screenNumber = PlayerPrefs.GetInt("screenNumber");
        checkForAd();
    }

    // Update is called once per frame
    void Update()
    {
        

    }

    public void checkForAd()
    {
        StartCoroutine(CallAd());
        screenNumber = screenNumber + 1;
    }

    IEnumerator WaitLoad()
    {
        yield return new WaitForSeconds(2f);
        loaderScript.LoadScene("Game");
    }

    IEnumerator CallAd()
    {
        AdManager_Template.Interstitial_LoadAd(false);
        yield return new WaitForSeconds(2f);

        // The counter rises by one on each visit until it reaches Constants.InterstitialStages and
        // then resets. With a stage count of 3 it goes 1, 2, 3, and the fourth visit is the one
        // that may show the ad.
        if (PlayerPrefs.GetInt("interstitial") >= Constants.InterstitialStages)
        {
            PlayerPrefs.SetInt("interstitial", 0);
            // Even on that visit, the ad appears only once some language's saved screen is past
            // Constants.minScreenAd.
            if (PlayerPrefs.GetInt("pantalla") > Constants.minScreenAd || PlayerPrefs.GetInt("pantalla_EN") > Constants.minScreenAd || PlayerPrefs.GetInt("pantalla_FR") > Constants.minScreenAd || PlayerPrefs.GetInt("pantalla_DE") > Constants.minScreenAd || PlayerPrefs.GetInt("pantalla_RU") > Constants.minScreenAd || PlayerPrefs.GetInt("pantalla_PT") > Constants.minScreenAd)
            {
                AdManager_Template.Interstitial_Show();
            }
        }
        else
        {
            PlayerPrefs.SetInt("interstitial", PlayerPrefs.GetInt("interstitial") + 1);
        }
        
        loaderScript.LoadScene("Game");
    }

    IEnumerator textoMal()
    {
        yield return new WaitForSeconds(1);
        textoMaldito.SetActive(true);
    }
}
