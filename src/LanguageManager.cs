/*
 * Holds the current language index, restores it from PlayerPrefs on start, and maps it to names
 * and translations in the XML document that XmlReader2 loads. SetIdioma also saves the choice and
 * a matching suffix string. The SetLanguage overloads change only the in-memory index.
 */
using UnityEngine;
using System.Xml;

[AddComponentMenu("Multi-Language Tool/Language Manager")]
public class LanguageManager : MonoBehaviour {

	//Helper reference for XmlReader.
	private XmlDocument xmlDocument;

	//Language marker... plain and simple.
	public int currentLanguage;

	private void Start(){

		// Reads 0 when no language was ever saved, so index 0 is used.
		currentLanguage = PlayerPrefs.GetInt("languageID");


		xmlDocument = XmlReader2.LoadXmlDocument();

	}
		


	//Returns string with current language.
	public string GetLanguage(){
		
		string language;
		// The index is used directly, so a value outside the name array throws
		// IndexOutOfRangeException.
		language = XmlReader2.GetLanguageNames(xmlDocument)[currentLanguage];
		return language;
	}

	//Sets programatically the current language used.
	public void SetLanguage(int index){
		currentLanguage = index;
	}

	//Sets programatically the current language using strings.
	public void SetLanguage(string name){
		// Matches by exact string. With no match the index stays unchanged, and with duplicate
		// names the last match wins.
		for(int i = 0; i < XmlReader2.GetLanguageNames(xmlDocument).Length; i++){
			if(name == XmlReader2.GetLanguageNames(xmlDocument)[i]){
				currentLanguage = i;
			}
		}
	}

	//Returns current Translation.
	public string GetTranslation(string nameID){
        string translated = XmlReader2.GetInnerText(xmlDocument, currentLanguage, nameID);

        return translated;
	}

    public void SetIdioma(int i)
    {
        // Writes saveIsPaused as 0 along with the new language ID, then sets the index and the
        // suffix, so the choice is kept across restarts.
        PlayerPrefs.SetInt("saveIsPaused", 0);
        PlayerPrefs.SetInt("languageID", i);
        currentLanguage = i;
        SetLanguageSufix(i);
    }

    public void SetLanguageSufix(int i)
    {

        // Example: SetIdioma(2) stores languageID 2 and language _FR; any index outside 0 to 15,
        // negatives included, falls to the default and stores _EN.
        switch (i)
        {
            case 0:
                PlayerPrefs.SetString("language", "_EN");
                break;

            case 1:
                PlayerPrefs.SetString("language", "_ES");
                break;
            case 2:
                PlayerPrefs.SetString("language", "_FR");
                break;
            case 3:
                PlayerPrefs.SetString("language", "_DE");
                break;
            case 4:
                PlayerPrefs.SetString("language", "_PT");
                break;
            case 5:
                PlayerPrefs.SetString("language", "_RU");
                break;
            case 6:
                PlayerPrefs.SetString("language", "_JA");
                break;
            case 7:
                PlayerPrefs.SetString("language", "_KO");
                break;
            case 8:
                PlayerPrefs.SetString("language", "_NL");
                break;
            case 9:
                PlayerPrefs.SetString("language", "_PL");
                break;
            case 10:
                PlayerPrefs.SetString("language", "_IT");
                break;
            case 11:
                PlayerPrefs.SetString("language", "_CS");
                break;
            case 12:
                PlayerPrefs.SetString("language", "_SK");
                break;
            case 13:
                PlayerPrefs.SetString("language", "_SV");
                break;
            case 14:
                PlayerPrefs.SetString("language", "_UK");
                break;
            case 15:
                PlayerPrefs.SetString("language", "_ZH");
                break;
            default:
                PlayerPrefs.SetString("language", "_EN");
                break;
        }

        Debug.Log("el lenguage guardado es" + PlayerPrefs.GetString("language"));
    }

}
