/*
 * A clickable language choice. A click passes its idioma number to the Language Manager object,
 * plays a sound, wipes saved help and letter progress, and then updates the icon.
 */
using UnityEngine;

public class Idioma : MonoBehaviour
{
    // Start is called before the first frame update
    public int idioma;
    public ChangeIcon ChangeScript;
    public AudioSource sound;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnMouseDown()
    {
        GameObject languageManagerObject = GameObject.Find("Language Manager");
        LanguageManager scriptLanguageManager = languageManagerObject.GetComponent<LanguageManager>();
        // Both calls receive the same id. SeleccionBanderas assigns that id and rewrites it as the
        // flag row scrolls.
        scriptLanguageManager.SetIdioma(idioma);
        scriptLanguageManager.SetLanguageSufix(idioma);
        sound.Play();
        ResetSave();
        ChangeScript.ChangeIcono();
    }
    private void ResetSave()
    {
        Debug.Log("se resetea todo");
        PlayerPrefs.SetInt("maxHelp", 8);
        for (int i = 0; i < PlayerPrefs.GetInt("maxHelp"); i++)
        {
            PlayerPrefs.SetInt("help" + i, 0);
            PlayerPrefs.SetInt("help1", 0);
            PlayerPrefs.SetInt("help2", 0);
            PlayerPrefs.SetInt("help3", 0);
            PlayerPrefs.SetInt("help4", 0);
            PlayerPrefs.SetInt("help5", 0);
            PlayerPrefs.SetInt("help6", 0);
            PlayerPrefs.SetInt("help7", 0);
            PlayerPrefs.SetInt("maxHelp", 0);

        }
        // Clears the characters and letter strings for slots 0 to 7.
        for (int i = 0; i < 8; i++)
        {
            PlayerPrefs.SetString("characters" + i, null);
            PlayerPrefs.SetString("letter" + i, null);
        }
    }
}
