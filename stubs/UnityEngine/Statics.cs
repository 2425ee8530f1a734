// Stand-in for the engine's static services: Mathf, Random, Time, Screen, Input, LayerMask, Debug, Handheld,
// PlayerPrefs, Application, AsyncOperation, the attributes and enums the scripts name.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI=(float)Math.PI;
		public const float Deg2Rad=PI/180f;
		public const float Rad2Deg=180f/PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Sign(float f) { return f>=0 ? 1 : -1; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so each run draws the same sequence, unlike Unity, which seeds its
		/// generator differently at each start.
		/// </summary>
		internal static System.Random rnd=new System.Random(0);

		// The int form never returns max (unless min == max).
		public static int Range(int min, int max) { return max<=min ? min : rnd.Next(min, max); }
		public static float Range(float min, float max) { return min+(float)rnd.NextDouble()*(max-min); }
		public static float value { get { return (float)rnd.NextDouble(); } }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.Dt; } }
		/// <summary>
		/// Reads the same Engine.Dt as deltaTime, so fixed and frame steps always have one length,
		/// whereas Unity sets the fixed step apart from the frame time.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.Dt; } }
		public static float fixedTime { get { return Engine.Frame*Engine.Dt; } }
		public static float time { get { return Engine.Frame*Engine.Dt; } }
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
	}

	public enum KeyCode { None=0, Escape=27 }

	public static class Input
	{
		/// <summary>
		/// Only button 0 can read as down in this stub; Unity also reports the right and middle
		/// buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button==0 && Engine.MouseDown; }
		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
		/// <summary>
		/// Only Escape can read as pressed here; any other key gives false, unlike Unity, which
		/// tracks every key.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return key==KeyCode.Escape && Engine.escapeDown; }
	}

	public static class LayerMask
	{
		static readonly string[] listLayer={ "Default", "TransparentFX", "Ignore Raycast", "", "Water", "", "", "",
			"Player", "Enemy", "LaserPlayer", "LaserEnemy", "Bonus" };

		public static int NameToLayer(string name) { return Array.IndexOf(listLayer, name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("[log] "+message); }
		public static void LogError(object message) { Engine.Print("[log] "+message); }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Print("[vibrate]"); }
	}

	// Integer preferences kept in playerprefs.txt (key=value a line) in the working directory.
	public static class PlayerPrefs
	{
		const string FILE="playerprefs.txt";
		static Dictionary<string, int> listPref;

		static Dictionary<string, int> Prefs {
			get {
				if(listPref==null) {
					listPref=new Dictionary<string, int>();
					if(File.Exists(FILE)) {
						foreach(string line in File.ReadAllLines(FILE)) {
							int eq=line.LastIndexOf('=');
							int v;
							if(eq>0 && int.TryParse(line.Substring(eq+1), out v))
								listPref[line.Substring(0, eq)]=v;
						}
					}
				}
				return listPref;
			}
		}

		internal static void Forget() { listPref=null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) {
			int v;
			return Prefs.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Prefs[key]=value; }
		public static void DeleteAll() { Prefs.Clear(); }
		public static void Save() {
			List<string> lines=new List<string>();
			foreach(KeyValuePair<string, int> kv in Prefs)
				lines.Add(kv.Key+"="+kv.Value);
			File.WriteAllLines(FILE, lines);
		}
	}

	public enum SystemLanguage { English=10, French=14, German=15, Spanish=34, Unknown=42 }

	public enum SendMessageOptions { RequireReceiver=0, DontRequireReceiver=1 }

	public class AsyncOperation
	{
		internal bool done;
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1 : 0; } }
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }

		public static void LoadLevel(int index) { Engine.AskLoad(index); }
		public static void LoadLevel(string name) { Engine.AskLoad(Engine.SceneIndex(name)); }

		public static AsyncOperation LoadLevelAsync(string name) { return Engine.AskLoadAsync(Engine.SceneIndex(name)); }
		public static AsyncOperation LoadLevelAsync(int index) { return Engine.AskLoadAsync(index); }

		public static void OpenURL(string url) { Engine.Print("[url] "+url); }
		public static void Quit() { Engine.QuitAsked=true; }

		public static SystemLanguage systemLanguage {
			// Only French (LANG starting with "fr") or English is ever returned, while Unity
			// reports the device's actual language.
			get {
				string lang=Environment.GetEnvironmentVariable("LANG");
				return lang!=null && lang.StartsWith("fr") ? SystemLanguage.French : SystemLanguage.English;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
