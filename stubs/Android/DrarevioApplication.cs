// Stand-in for the game's Android application class that PluginScript calls through JNI: every call is printed;
// the cloud keeps its values in cloud.txt and sends them back two seconds after initCloud; billing answers unpaid.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class DrarevioApplication
{
	const string CloudFile="cloud.txt";

	// Only a test's own call sets this: showBuyFeature then answers paid.
	public static bool PayForTests;

	public static void call(string method, object[] args) {
		string line="[native] "+method;
		foreach(object a in args)
			line+=" "+(a is bool ? ((bool)a ? "true" : "false") : a);
		Engine.Print(line);
		switch(method) {
		case "initCloud":
			GameObject go=new GameObject("DrarevioApplication cloud");
			go.AddComponent<CloudAnswer>();
			Object.DontDestroyOnLoad(go);
			break;
		case "saveIntForCloud":
		case "saveStringForCloud":
		case "saveBoolForCloud":
			Dictionary<string, string> listValue=loadCloud();
			listValue[(string)args[0]]=args[1] is bool ? ((bool)args[1] ? "1" : "0") : args[1].ToString();
			List<string> listLine=new List<string>();
			foreach(KeyValuePair<string, string> kv in listValue)
				listLine.Add(kv.Key+"/"+kv.Value);
			File.WriteAllLines(CloudFile, listLine);
			break;
		case "showBuyFeature":
			PluginScript.Instance.gameObject.SendMessage(PayForTests ? "transactionOk" : "transactionNok", args[0]);
			break;
		}
	}

	public static Dictionary<string, string> loadCloud() {
		Dictionary<string, string> listValue=new Dictionary<string, string>();
		if(File.Exists(CloudFile))
			foreach(string line in File.ReadAllLines(CloudFile)) {
				int k=line.IndexOf('/');
				listValue[line.Substring(0, k)]=line.Substring(k+1);
			}
		return listValue;
	}
}

// The cloud's network time: two simulated seconds after initCloud, every kept pair goes to the object that carries
// PluginScript, as UnitySendMessage sends it.
public class CloudAnswer : MonoBehaviour
{
	int nbFrame=100;	// two seconds at 50 frames a second

	void FixedUpdate() {
		if(--nbFrame>0)
			return;
		GameObject plugin=PluginScript.Instance.gameObject;
		foreach(KeyValuePair<string, string> kv in DrarevioApplication.loadCloud())
			plugin.SendMessage("changeCloudValue", kv.Key+"/"+kv.Value);
		plugin.SendMessage("finishChangeCloud", "");
		Destroy(gameObject);
	}
}
