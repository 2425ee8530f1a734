using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the player does: boot, commands, and a look at what was printed.
public static class TestGame
{
	public static void Boot(int w=640, int h=960, bool fresh=true) {
		if(fresh) {
			File.Delete("playerprefs.txt");
			File.Delete("cloud.txt");
		}
		Player.Boot(w, h);
	}

	public static void Do(params string[] commands) {
		foreach(string c in commands)
			Player.Command(c);
	}

	public static bool Has(string fragment) {
		return Engine.Lines.Any(l => l.Contains(fragment));
	}

	// Saved values ("up7=2" ...), then a level as the menus set it, through the loading screen; returns once the ship is in.
	public static void StartLevel(GameType mode, int level, int diff, params string[] prefs) {
		Boot();
		foreach(string p in prefs)
			PlayerPrefs.SetInt(p.Split('=')[0], int.Parse(p.Split('=')[1]));
		Do("wait 4");   // the menu
		ManagerScript.Instance.mode=mode;
		ManagerScript.Instance.level=level;
		ManagerScript.Instance.diff=diff;
		TransManager.Instance.LoadScene("LoadingScene", true);
		Do("wait 5");
	}

	public static GameObject Ship() { return GameObject.FindGameObjectWithTag("Player"); }

	// A prefab of the game put at a pixel, as the enemies, the generators and the ship put them.
	public static GameObject Put(string prefab, float x, float y) {
		return Object.Instantiate(ConfigManager.Instance.GetPrefab(prefab), new Vector3(x, y, -2), Quaternion.identity) as GameObject;
	}
}
