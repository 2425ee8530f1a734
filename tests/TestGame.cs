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
}
