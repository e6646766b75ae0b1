using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles scene changes and the back key. Escape calls GoBack unless the static DoNothing is set.
/// GoBack either closes an open rating prompt or returns to MainMenu. On MainMenu, the first back
/// press shows a warning text and the next one quits. Start shows the banner ad in the Game scene
/// once KrakenController reports it has finished.
/// </summary>
public class SceneLoader : MonoBehaviour
{
    // Start is called before the first frame update
    private bool pulsaParaVolver;
    public GameObject adviseText;

    public bool rate;
    public GameObject popUpRate;
    public GameObject popUpStars;
    private bool dontBack;
    public static bool DoNothing;
    void Start()
    {
            
        if (KrakenController.KrakenFinished)
        {

            if (SceneManager.GetActiveScene().name == "Game")
            {
                AdManager_Template.Banner_Show();
            }
        }

    }
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && !DoNothing)
        {
            GoBack();
        }
    }
    public void GoBack()
    {
        // When the rating prompt is open, back closes both popups and records NeverAgain. It also
        // sets dontBack, so this press does not change scene as well.
        if (rate)
        {
            popUpRate.SetActive(false);
            popUpStars.SetActive(false);
            Rate Script = GameObject.Find("GameController").GetComponent<Rate>();
            Script.NeverAgain();
            dontBack = true;
            rate = false;
        }
        else
        {
            AdManager_Template.Banner_Hide();
        }
        if (!dontBack)
        {
            LoadLastScene();
        }
        dontBack = false;
    }

    public void LoadScene(string scene)
    {
       
        SceneManager.LoadScene(scene);
    }

    public void LoadLastScene()
    {

        Scene scene = SceneManager.GetActiveScene();
        string name = scene.name;

        if (name == "MainMenu")
        {
            if (pulsaParaVolver)
            {
                Application.Quit();
            }
            else
            {
                pulsaParaVolver = true;
                adviseText.SetActive(true);
            }
        }
        else if (name != "MainMenu")
        {
            SceneManager.LoadScene("MainMenu");

        }
    }
    public void LoadWithTime(string scene)
    {
        StartCoroutine(LoadInTime(scene));
    }
    /// <summary>
    /// The load runs in a coroutine after 0.2 seconds, so it happens only if this object stays
    /// active that long.
    /// </summary>
    IEnumerator LoadInTime(string scene)
    {
        yield return new WaitForSeconds(0.2f);
        SceneManager.LoadScene(scene);
    }

    public void NoRate()
    {
        rate = false;
    }
}
