/*
 * Keeps a UI Text showing the entry for nameID in the current language, looking it up in the XML
 * document through XmlReader2 every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;

[AddComponentMenu("Multi-Language Tool/Canvas Translator")]
[RequireComponent (typeof (Text))]
public class CanvasTranslator : MonoBehaviour {

	//References to LanguageManager.
	private LanguageManager languageManager;

	//Helpers to XmlReader2.
	private XmlDocument xmlDocument;

	//This is the nameID representing the translation. It MUST be the same as one of the nameIDs stored on the XML.
	public string nameID;

	public void Start(){

		// Takes the first LanguageManager found in the scene; Update reads its currentLanguage.
		languageManager = FindObjectOfType<LanguageManager>();
		xmlDocument = XmlReader2.LoadXmlDocument();

	}

	public void Update(){

		// When no ID matches, the Text is left as it is.
		foreach(string str in XmlReader2.GetNameIDs(xmlDocument).ToArray())
		{
			if(nameID == str)
			{
				this.gameObject.GetComponent<Text>().text = XmlReader2.GetInnerText(xmlDocument, languageManager.currentLanguage, nameID);
			}
		}

	}

}
