/*
 * Holds the one persistent configuration object: on Awake it picks a resolution tier from the
 * screen size, which sets the asset folder name, the Mul factor and per-axis scale. Other scripts
 * read these through Instance, load textures and prefabs from the tier's folders and call fixScale
 * to stretch transforms to the screen. Sound and vibration flags live in PlayerPrefs and are
 * written as soon as they are set.
 */
using UnityEngine;

public class ConfigManager : MonoBehaviour {
	private static ConfigManager instance=null;
	public static ConfigManager Instance {
		get {
			return instance;
		}
	}
	
	private string resStr;
	
	private float mul;
	public float Mul {
		get {
			return mul;
		}
	}
	
	private Vector2 scale;
	/// <summary>
	/// Per-axis screen scale multiplied by the tier factor; e.g. a 768x1024 screen gives (1.2·2,
	/// 1.0667·2).
	/// </summary>
	public Vector2 MulScale {
		get {
			return new Vector2(scale.x * mul, scale.y * mul);
		}
	}
	public Vector2 Scale {
		get {
			return scale;
		}
	}
	
	public ResType res=ResType.Res_640x960;
	
	private bool sound;
	public bool Sound {
		get {
			return sound;
		}
		set {
			sound=value;
			// Each change is stored and flushed at once, so it survives a crash.
			PlayerPrefs.SetInt("sound", sound?1:0);
			PlayerPrefs.Save();
		}
	}
	
	private bool vibration;
	public bool Vibration {
		get {
			return vibration;
		}
		set {
			vibration=value;
			PlayerPrefs.SetInt("vibration", vibration?1:0);
			PlayerPrefs.Save();
		}
	}
	
	public bool deleteSave=false;
	
	public Texture GetTexture(string res) {
		return Resources.Load("images/"+resStr+"/"+res) as Texture;
	}
	
	public GameObject GetPrefab(string res) {
		return Resources.Load("prefab/"+resStr+"/"+res) as GameObject;
	}
	
	public GameObject GetPrefabAtlas(string res) {
		return Resources.Load("prefab/"+resStr+"/"+res+"_"+resStr) as GameObject;
	}
	
	public void fixScale(Transform t) {
		t.localScale=new Vector3(t.localScale.x * scale.x, t.localScale.y * scale.y, 1);
	}
	
	void Awake() {
		// The first instance wins; any later copy removes itself and its object.
		if(instance!=null && instance != this) {
			Destroy(this);
			Destroy(gameObject);
			return;
		}
		
		instance=this;
		DontDestroyOnLoad(instance);
		
		// load runs before deleteSave, so flags read here stay in memory for this run even after
		// all prefs are wiped.
		load();
		
		if (deleteSave) {
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}
		
		// Tiers are tested largest first and both sides must fit; e.g. 768x1024 picks 640x960 with
		// mul 2 and scale (1.2, 1.0667), and anything below 480x720 falls to 320x480.
		if (UnityEngine.Screen.width>=640 && UnityEngine.Screen.height>=960) {
			resStr="640x960";
			mul=2;
			scale.x=UnityEngine.Screen.width/640f;
			scale.y=UnityEngine.Screen.height/960f;
		} else if (UnityEngine.Screen.width>=480 && UnityEngine.Screen.height>=720) {
			resStr="480x720";
			mul=1.5f;
			scale.x=UnityEngine.Screen.width/480f;
			scale.y=UnityEngine.Screen.height/720f;
		} else {
			resStr="320x480";
			mul=1;
			scale.x=UnityEngine.Screen.width/320f;
			scale.y=UnityEngine.Screen.height/480f;
		}
	}
	
	public void load() {
		// A missing key defaults to 1, so sound and vibration start enabled.
		sound=(PlayerPrefs.GetInt("sound", 1)==1);
		vibration=(PlayerPrefs.GetInt("vibration", 1)==1);
	}
	public void save() {
		PlayerPrefs.Save();
	}
}
