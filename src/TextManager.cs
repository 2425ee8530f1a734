using UnityEngine;
using System.Collections;


public class TextManager : MonoBehaviour {
	private static string _filename = string.Empty;  //filename of the lang to open
	private static TextManager instance;			//pattern singleton
	static string lang = "en";		//lang language infered by the iphone
	private static System.Collections.Hashtable textTable;	//text loaded

	/// <summary>
	/// Only English and French are mapped; every other system language falls back to English files
	/// named "string-en".
	/// </summary>
	TextManager() {
		Debug.Log("Application.systemLanguage : " + Application.systemLanguage);
		switch (Application.systemLanguage) {  //choose the lang depending on system language
		case SystemLanguage.English:
			lang = "en";
			break;
		case SystemLanguage.French:
			lang = "fr";
			break;
		default:	//other : english
			lang = "en";
			break;
		}

		_filename = "string-" + lang;
	}
	
	private static TextManager Instance {  //check singleton
		get {
			if (instance == null) {	 //if does not exists create a game object and initialize the TextManager with english text
				GameObject go = new GameObject("Default TextManager");
				instance = (TextManager)go.AddComponent(typeof(TextManager));
				// A lazily created instance loads the last requested file so GetText works without
				// an explicit setup call.
				if (_filename != string.Empty)
					LoadLanguage (_filename);
			}
			return instance;
		}
	}
	
	
	public static TextManager GetInstance()  //return singleton
	{
		return Instance;
	}
	
	
	public static bool LoadLanguage(string filename) { //load the language parameter
		_filename = filename;
		GetInstance();
		
		if (filename == null) //filename null if does not exist
		{ 
			textTable = null;
			return false;
		}
		
		string path = "Languages/" + filename;
		
		TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
		
		if (textAsset == null)
		{
			Debug.LogError("[TextManager] " + path + " file not found.");
			return false;
		}
		
		if (textTable == null)	//initialize hastable if not
		{
			textTable = new System.Collections.Hashtable();
		}
		
		textTable.Clear();
		
		//parsing a .po language file following : msgid = key to find the text, msgstr = text to find
		//put all the text into textTable
		System.IO.StringReader reader = new System.IO.StringReader(textAsset.text);
		string nextKey    = null;
		string nextText = null;
		string line;
		
		
		while ((line = reader.ReadLine()) != null)
		{
			if (line.StartsWith("msgid \""))
			{
				// Strips the msgid " prefix and the closing quote; only single-line entries are
				// read.
				nextKey = line.Substring(7, line.Length-8);
			}
			else if (line.StartsWith("msgstr \""))
			{
				nextText = line.Substring(8, line.Length-9);
			}
			else if (nextKey != null && nextText != null)
			{
				textTable.Add(nextKey, nextText);
				nextText = null;
				nextKey = null;
			}
		}
		// The last pair is stored too when no blank line follows it.
		if (nextKey != null && nextText != null)
			textTable.Add(nextKey, nextText);
		reader.Close();
		return true;
	}
	
	
	public static string GetText(string key) //Return a text based on key
	{
		// Real newlines are escaped to match keys as written in the file; this runs before the
		// null check, so a null key throws here.
		key = key.Replace("\n", "\\n");
		
		GetInstance();
		
		if (key != null && textTable != null && textTable.ContainsKey(key))	//security check
		{
			string val = (string)textTable[key];
			// An empty translation falls back to the key itself, so untranslated strings still
			// show something.
			if (val.Length > 0)
			{
				key = val.Replace("\\n", "\n");
			}
		}
		
		return key;
	}
}
