/*
 * Checks the start-up that the splash drives: the native calls in order, the fade into the menu,
 * the managers that outlive the scene load, ConfigManager's choice of assets by screen size,
 * achievements through ManagerScript, the cloud round trip and the toolkit's demo controllers.
 * count tallies the printed lines holding a fragment, so a test can assert that a call happened
 * exactly once.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The splash screen, the managers it leaves behind, the cloud bridge and the toolkit's demo controllers.
public class SplashTests
{
	static int count(string fragment) { return Engine.Lines.Count(l => l.Contains(fragment)); }

	[Fact]
	public void SplashStartsTheServicesAndFadesIntoTheMenu()
	{
		TestGame.Boot();
		PluginScript plugin = PluginScript.Instance;
		TestGame.Do("wait 1");
		string[] listStart = { "setDebug false", "initMMusia", "initTracker tracker", "initPub2 banner 1 40", "changeDefaultPub 1", "track /home", "initCloud" };
		// Only the first seven native lines are compared, in this order.
		Assert.Equal(listStart.Select(s => "[native] " + s), Engine.Lines.Where(l => l.StartsWith("[native]")).Take(7));
		// The fade reaches black at once, loads the menu, then clears over 1.5 s.
		Assert.Equal(1, Engine.Lines.IndexOf("[scene] MenuScene") - Engine.Lines.IndexOf("[native] initCloud"));
		GUITexture fading = Engine.FindActive("Fading texture").guiTexture;
		// One second in, the fade has partly cleared, and a second later it is fully clear.
		Assert.InRange(fading.color.a, 0.1f, 0.2f);
		TestGame.Do("wait 1");
		Assert.Equal(0, fading.color.a);
		Assert.True(ConfigManager.Instance && ManagerScript.Instance && SoundManager.Instance && TransManager.Instance);
		// The plugin is the same object before and after the menu loads, so it is kept across the
		// scene change.
		Assert.True(PluginScript.Instance == plugin && plugin);
		for(int i = 0; i < 600; ++i)   // each call frees its references: the VM holds 512 at once
			plugin.track("/menu/options");
		Assert.Equal(0, Engine.Errors);
	}

	[Theory]
	[InlineData(320, 480, "320x480", 1f, 1f, 1f)]
	[InlineData(480, 720, "480x720", 1.5f, 1f, 1f)]
	[InlineData(640, 960, "640x960", 2f, 1f, 1f)]
	public void ConfigPicksTheLargestAssetsThatFitAndStretches(int w, int h, string res, float mul, float sx, float sy)
	{
		// Each size here has an asset set of its own, so the matching set is taken, Mul follows
		// the width over 320 and the scale stays at 1.
		TestGame.Boot(w, h);
		ConfigManager config = ConfigManager.Instance;
		Assert.Equal("MenuCollection_" + res, config.GetPrefabAtlas("MenuCollection").name);
		Assert.Equal(mul, config.Mul);
		Assert.Equal(sx, config.Scale.x, 4);
		Assert.Equal(sy, config.Scale.y, 4);
	}

	[Fact]
	public void AnAchievementTierIsSubmittedOnceAtItsThreshold()
	{
		TestGame.Boot();
		TestGame.Do("wait 0.1");
		// 99 kills submit nothing. The hundredth submits DestroyEnemy1 once, and later kills up to
		// 149 do not repeat it, while the kill count keeps rising.
		for(int i = 0; i < 99; ++i)
			ManagerScript.Instance.killEnemy();
		Assert.False(TestGame.Has("submitAchievement"));
		for(int i = 0; i < 50; ++i)
			ManagerScript.Instance.killEnemy();
		Assert.Equal(1, count("[native] submitAchievement ach.DestroyEnemy1 100"));
		Assert.Equal(1, PlayerPrefs.GetInt("ach" + (int)AchievementType.DestroyEnemy1));
		Assert.Equal(149, PlayerPrefs.GetInt("nbEnemiesKilled"));
	}

	[Fact]
	public void EighteenUnlocksUnlockTheAllAchievementsSlotOnce()
	{
		TestGame.Boot();
		TestGame.Do("wait 0.1");
		// The first seventeen types, counted from 0, plus TimePlayed make eighteen. The second
		// TimePlayed adds no submission of its own.
		for(int i = 0; i < 17; ++i)
			ManagerScript.Instance.winSuccess((AchievementType)i, 100);
		Assert.False(TestGame.Has("ach.AllSuccess"));
		ManagerScript.Instance.winSuccess(AchievementType.TimePlayed, 100);
		ManagerScript.Instance.winSuccess(AchievementType.TimePlayed, 100);
		Assert.Equal(19, count("[native] submitAchievement "));	// the eighteen and the all-achievements slot
		Assert.Equal(1, count("[native] submitAchievement ach.AllSuccess 100"));
		Assert.Equal(1, PlayerPrefs.GetInt("ach18"));
	}

	[Fact]
	public void ACloudSaveComesBackOnTheNextInitCloud()
	{
		TestGame.Boot();
		TestGame.Do("wait 3");
		// The value goes only to the cloud. With the prefs file deleted, the new boot first reads
		// levelMax as 0 and gets 7 back after about two seconds.
		PluginScript.Instance.saveIntForCloud("levelMax", 7);
		File.Delete("playerprefs.txt");
		TestGame.Boot(640, 960, false);
		TestGame.Do("wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("levelMax"));
		TestGame.Do("wait 1.1");
		Assert.Equal(7, PlayerPrefs.GetInt("levelMax"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void DemoButtonsSpinStopAndReload()
	{
		TestGame.Boot();
		TestGame.Do("wait 3");
		GameObject go = new GameObject("Demo");
		go.AddComponent<tk2dDemoButtonController>();
		go.AddComponent<tk2dDemoReloadController>();
		// SendMessage calls the controllers by name. SpinLeft turns the object so its right
		// vector's x drops, SpinRight for the same time turns it back, and StopSpinning freezes
		// the rotation.
		go.SendMessage("SpinLeft");
		TestGame.Do("wait 0.5");
		Vector3 turned = go.transform.rotation * Vector3.right;
		Assert.True(turned.x < 0.9f);
		go.SendMessage("SpinRight");
		TestGame.Do("wait 0.5");
		Assert.Equal(1f, (go.transform.rotation * Vector3.right).x, 3);
		go.SendMessage("SpinLeft");
		TestGame.Do("wait 0.2");
		go.SendMessage("StopSpinning");
		Quaternion stopped = go.transform.rotation;
		TestGame.Do("wait 0.5");
		Assert.Equal(stopped, go.transform.rotation);
		// Reload loads the menu scene again, which destroys the demo object but keeps
		// ManagerScript and the plugin.
		go.SendMessage("Reload");
		TestGame.Do("wait 0.02");
		Assert.Equal(2, count("[scene] MenuScene"));
		Assert.False(go);
		Assert.True(ManagerScript.Instance && PluginScript.Instance);
		Assert.Equal(0, Engine.Errors);
	}
}
