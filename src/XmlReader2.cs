/*
 * Static helpers for the translations file Resources/Translations.xml. The root element holds one
 * language element per language (name attribute), in languageID order, and each of them holds one
 * text element per entry (nameID attribute, the translation as inner text).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class XmlReader2 {

	//Loads the translations file from Resources and parses it.
	public static XmlDocument LoadXmlDocument(){

		TextAsset textAsset = Resources.Load<TextAsset>("Translations");
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(textAsset.text);
		return xmlDocument;
	}

	//Returns the language names in file order.
	public static string[] GetLanguageNames(XmlDocument xmlDocument){

		XmlNodeList languages = xmlDocument.DocumentElement.SelectNodes("language");
		string[] names = new string[languages.Count];
		for(int i = 0; i < languages.Count; i++){
			names[i] = ((XmlElement)languages[i]).GetAttribute("name");
		}
		return names;
	}

	//Returns the nameIDs of the entries of the first language.
	public static List<string> GetNameIDs(XmlDocument xmlDocument){

		List<string> nameIDs = new List<string>();
		XmlNode firstLanguage = xmlDocument.DocumentElement.SelectSingleNode("language");
		foreach(XmlElement text in firstLanguage.SelectNodes("text")){
			nameIDs.Add(text.GetAttribute("nameID"));
		}
		return nameIDs;
	}

	//Returns the text of entry nameID in the language at languageIndex, or null when there is no such entry.
	public static string GetInnerText(XmlDocument xmlDocument, int languageIndex, string nameID){

		XmlNode language = xmlDocument.DocumentElement.SelectNodes("language")[languageIndex];
		if(language == null){
			return null;
		}
		foreach(XmlElement text in language.SelectNodes("text")){
			if(text.GetAttribute("nameID") == nameID){
				return text.InnerText;
			}
		}
		return null;
	}

}
