/*
 * Walks the menu scene with TestGame's commands and checks the printed lines, the menus' positions
 * and colors, ManagerScript's choices, PlayerPrefs and the cloud file. It also tests some rules
 * directly: popup word wrap, text lookup and the language files. start boots and sets prefs from
 * key/value pairs. shop adds the two prefs that skip the first-launch path and the shop tutorial,
 * then opens the shop through Evolution.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The menus as the player walks them, and the rules under them.
public class MenuTests
{
	// A new start on the menu; the prefs stand for an earlier play ("key", value, "key", value ...).
	static void start(params object[] prefs) {
		TestGame.Boot();
		// The prefs alternate string keys and int values. An odd count or a wrong type throws
		// here. They are set before the wait in which the menu comes up.
		for(int i=0;i<prefs.Length;i+=2)
			PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i+1]);
		TestGame.Do("wait 4");
	}

	static GameObject find(string name) { return Engine.FindActive(name); }

	// The upgrade shop, its tutorial already seen.
	static void shop(params object[] prefs) {
		// The shop's prefs come first and the caller's pairs after, so a key the caller repeats is
		// written last and wins.
		start(new object[] { "noFirstLaunch", 1, "TutoUp", 1 }.Concat(prefs).ToArray());
		TestGame.Do("tap Evolution", "wait 2");
	}

	[Fact]
	public void MainMenuButtonsAndQuit() {
		start();
		TestGame.Do("tap Facebook", "tap Share", "tap MoreGames", "tap News", "tap Survival", "wait 0.1");
		Assert.True(TestGame.Has("[url] http://www.facebook.com/RenriVan"));
		Assert.True(TestGame.Has("share Come and play this space shooter with me!"));
		Assert.True(TestGame.Has("showMoreGames") && TestGame.Has("showNews"));
		Assert.True(TestGame.Has("[text] PopupText: Survival"));
		// Back on the main menu asks whether to quit. No removes the popup, and Yes asks the
		// engine to quit.
		TestGame.Do("tap Ok", "wait 0.1", "back", "wait 0.1");
		Assert.True(TestGame.Has("[text] PopupTitle: Quit the game?") && TestGame.Has("[text] YesText: Yes") && TestGame.Has("[text] NoText: No"));
		TestGame.Do("tap No", "wait 0.1");
		Assert.Null(find("No"));
		TestGame.Do("back", "wait 0.1", "tap Yes");
		Assert.True(Engine.QuitAsked);
		Assert.Equal(0, Engine.Errors);
		start();   // the quit popup, the first popup of this start, stays up while the game quits
		TestGame.Do("back", "wait 0.1", "tap Yes");
		Assert.True(Engine.QuitAsked && find("Yes") != null);
	}

	[Fact]
	public void EvolutionStartsLevelOneOnFirstLaunchThenOpensTheShop() {
		start();
		// Without noFirstLaunch, Evolution goes straight to level 1 on easy. With it set, the shop
		// opens with its tutorial popup, and Survival from there loads as well.
		TestGame.Do("tap Evolution");
		Assert.Equal(GameType.Evolution, ManagerScript.Instance.mode);
		Assert.Equal(1, ManagerScript.Instance.level);
		Assert.Equal(0, ManagerScript.Instance.diff);
		TestGame.Do("wait 2");
		Assert.True(TestGame.Has("[scene] LoadingScene"));
		start("noFirstLaunch", 1);
		TestGame.Do("tap Evolution", "wait 2");
		Assert.True(TestGame.Has("[text] PopupText: Spend the"));
		TestGame.Do("tap Ok", "tap ShopBack", "wait 2", "tap Survival", "wait 2");
		Assert.Equal(GameType.Survival, ManagerScript.Instance.mode);
		Assert.True(TestGame.Has("[scene] LoadingScene"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void OptionsAreKeptAcrossAStart() {
		start();
		// Each option is toggled once. After a boot that keeps the prefs, sound and vibration are
		// off and Move is on.
		TestGame.Do("tap Options", "wait 2", "tap Sound", "tap Vibration", "tap Move", "wait 0.1");
		Assert.True(TestGame.Has("is on:"));
		TestGame.Do("tap Ok", "wait 0.1", "back", "wait 2");
		Assert.Equal(0f, find("OptionsMenu").transform.localPosition.y);
		Assert.Equal(0f, find("MainMenu").transform.localPosition.x);
		TestGame.Boot(fresh: false);
		TestGame.Do("wait 4", "tap Options", "wait 2", "tap Back", "wait 2");
		// vibrate is called directly: with vibration off it must print nothing.
		SoundManager.Instance.vibrate();
		Assert.False(TestGame.Has("[sound]") || TestGame.Has("[music]") || TestGame.Has("[vibrate]"));
		Assert.False(find("SoundCheck").renderer.enabled || find("VibrationCheck").renderer.enabled);
		Assert.True(find("MoveCheck").renderer.enabled);
		Assert.Equal(0f, find("MainMenu").transform.localPosition.x);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void ShopSellsAnAffordableUpgrade() {
		start("noFirstLaunch", 1, "nbStar", 60);
		// The 60 stars cover bomb level 1 at 50 but not ArcBtn2, which is refused and greyed out.
		// No is tapped first to show that the popup can be closed and opened again.
		TestGame.Do("tap Evolution", "wait 2", "tap Ok", "tap ArcBtn2", "tap BombBtn1", "wait 0.1", "tap No", "wait 0.1", "tap BombBtn1", "wait 0.1");
		Assert.True(TestGame.Has("[tap] ArcBtn2 is not enabled"));
		Assert.Equal(Color.gray, find("ArcIcon").GetComponent<tk2dSprite>().color);
		Assert.True(TestGame.Has("[text] PopupTitle: Bombs") && TestGame.Has("[text] PopupPrice: 50"));
		Assert.True(TestGame.Has("[text] BombCount: X 1"));
		Assert.Equal(60, PlayerPrefs.GetInt("nbStar"));
		TestGame.Do("tap Yes", "wait 0.1");
		// Buying takes the price from nbStar, raises up0 by one level and refreshes both labels.
		// The 10 stars left no longer cover Shield.
		Assert.Equal(10, PlayerPrefs.GetInt("nbStar"));
		Assert.Equal(1, PlayerPrefs.GetInt("up0"));
		Assert.True(TestGame.Has("[text] BombLevel: Lvl 1") && TestGame.Has("[text] StarCount: X 10"));
		TestGame.Do("tap ShieldBtn3");   // 50 stars, no longer covered
		Assert.True(TestGame.Has("[tap] ShieldBtn3 is not enabled"));
		// The purchase is also written to the cloud file.
		Assert.Contains("nbStar", File.ReadAllText("cloud.txt"));
		TestGame.Do("tap Help", "wait 1");
		// Help brings the titles to full alpha. After its 6 s they have faded out, and Next slides
		// the level select into place.
		Assert.Equal(1f, find("BombTitle").GetComponent<tk2dTextMesh>().color.a);
		TestGame.Do("wait 6", "tap Next", "wait 2");
		Assert.Equal(0f, find("BombTitle").GetComponent<tk2dTextMesh>().color.a);
		Assert.Equal(0f, find("SelectLevel").transform.localPosition.y);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void MaxedUpgradeShowsMax() {
		// With up0 at 3 the label reads Max, and the button is refused even with 999 stars.
		shop("nbStar", 999, "up0", 3);
		Assert.True(TestGame.Has("[text] BombLevel: Max"));
		TestGame.Do("tap BombBtn1");
		Assert.True(TestGame.Has("[tap] BombBtn1 is not enabled"));
	}

	[Fact]
	public void LevelSelectMovesAndLaunches() {
		// levelMax 3 opens cards 1 to 3. nbStar2 is the best of level 3, shown as BestStars3, and
		// diff0 at 2 lets Hard be picked on level 1.
		shop("levelMax", 3, "nbStar2", 7, "diff0", 2);
		TestGame.Do("tap Next", "wait 2");
		Assert.True(TestGame.Has("[text] PopupText: Swipe or") && TestGame.Has("[text] BestStars3: 7"));
		TestGame.Do("tap Ok", "tap 3", "wait 1");
		Assert.True(TestGame.Has("[text] LevelNumber: 03"));
		// A 160-pixel drag to the right moves the cards back one level, from 03 to 02.
		TestGame.Do("touch 320 600", "wait 0.1", "touch 480 600", "wait 0.2", "release", "wait 2");
		Assert.True(TestGame.Has("[text] LevelNumber: 02"));
		// A touch and release with no drag launches the selected level, here level 1 on hard, and
		// saves the difficulty as lastDiff.
		TestGame.Do("tap 1", "wait 1", "tap Hard", "touch 320 600", "wait 0.1", "release", "wait 0.1");
		Assert.Equal(GameType.Evolution, ManagerScript.Instance.mode);
		Assert.Equal(1, ManagerScript.Instance.level);
		Assert.Equal(2, ManagerScript.Instance.diff);
		Assert.Equal(2, PlayerPrefs.GetInt("lastDiff"));
		TestGame.Do("wait 2");
		Assert.True(TestGame.Has("[scene] LoadingScene"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void LockedLevelsAndDifficulties() {
		// levelMax 2 leaves card 5 locked, so tapping it leaves Start hidden and refused. With
		// these prefs Hard is refused too.
		shop("levelMax", 2, "diff1", 0, "tutoSelectLevel", 0, "lastLevel", 1);
		TestGame.Do("tap Next");
		while(find("SelectLevel").transform.localPosition.y != 0)   // locked from the frame the screen comes to rest
			TestGame.Do("wait 0.02");
		TestGame.Do("tap Hard", "tap 5", "tap Start");
		Assert.True(TestGame.Has("[tap] Hard is not enabled"));
		Assert.True(TestGame.Has("[tap] Start is not enabled"));
		Assert.False(find("Start").renderer.enabled);
		Assert.True(find("CardLock5").renderer.enabled);
	}

	[Fact]
	public void StoreAsksToBuyAndShowsTheError() {
		shop();
		// The store is opened by a direct call. Item4 asks the platform to buy its pack; the error
		// popup follows and no stars are added.
		find("Menu(Clone)").GetComponent<MenuScript>().goDrarevioStore();
		TestGame.Do("wait 2", "tap Item4", "wait 1");
		// Star amounts are shown with thousands separators.
		Assert.True(TestGame.Has("[text] Item4Stars: 25,000") && TestGame.Has("[text] Item1Stars: 1,500"));
		Assert.True(TestGame.Has("showBuyFeature com.renrivan.game.shooter.pack5"));
		Assert.True(TestGame.Has("[text] PopupText: The purchase"));
		TestGame.Do("tap Ok", "tap StoreBack", "wait 2");
		Assert.Equal(0f, find("UpgradeMenu").transform.localPosition.y);
		Assert.Equal(0, PlayerPrefs.GetInt("nbStar", 0));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void CloudBringsValuesBack() {
		shop("nbStar", 60);
		// Shield level 1 costs 50 of the 60 stars. With the prefs file deleted, the next boot
		// restores up2 and nbStar from the cloud.
		TestGame.Do("tap ShieldBtn3", "wait 0.1", "tap Yes", "wait 0.1");
		File.Delete("playerprefs.txt");
		TestGame.Boot(fresh: false);
		TestGame.Do("wait 4");
		Assert.Equal(1, PlayerPrefs.GetInt("up2"));
		Assert.Equal(10, PlayerPrefs.GetInt("nbStar"));
		Assert.True(TestGame.Has("[text] StarCount: X 10"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void FrenchTexts() {
		string lang=Environment.GetEnvironmentVariable("LANG");
		Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
		try {
			start();
			Assert.True(TestGame.Has("[text] SurvivalLabel: Survie"));
			// A key with no entry comes back as itself.
			Assert.Equal("NoSuchKey", TextManager.GetText("NoSuchKey"));
			Assert.Equal(0, Engine.Errors);
		} finally {
			Environment.SetEnvironmentVariable("LANG", lang);
		}
	}

	[Fact]
	public void PopupWrapsWords() {
		// Each character counts 15 and a line breaks before it reaches 200; " ?" stays with its word.
		PopupScript p=(PopupScript)Activator.CreateInstance(typeof(PopupScript), true);
		// "Spend the " is 10 characters, 150. Adding "stars" would reach 225, past 200, so the
		// line breaks after the space.
		Assert.Equal("Spend the \nstars", p.parseString("Spend the stars", 15, 200));
		// "Quit the " is 135, and "game ?" would bring it to 225, so the pair moves to the next
		// line together.
		Assert.Equal("Quit the \ngame ?  ", p.parseString("Quit the game ?", 15, 200));
	}

	// Each file is entries of msgid, msgstr and a blank line; every key that src/ passes to GetText and
	// every caption of the Menu prefab has one, and TextManager reads them.
	[Fact]
	public void LanguageFilesHoldEveryKey() {
		// Climbs up from the test binary's folder until it finds one that holds src.
		string dir=AppContext.BaseDirectory;
		while(!Directory.Exists(Path.Combine(dir, "src")))
			dir=Path.GetDirectoryName(dir);
		// Only literal keys in GetText("...") calls are matched; a key built at run time is not
		// seen.
		var keys=Directory.GetFiles(Path.Combine(dir, "src"), "*.cs").SelectMany(f => Regex.Matches(File.ReadAllText(f), "GetText\\(\"([^\"]*)\"\\)").Select(m => m.Groups[1].Value)).ToList();
		TestGame.Boot();
		// The Menu prefab's TranslationText captions count as keys too.
		keys.AddRange(ConfigManager.Instance.GetPrefab("Menu").GetComponentsInChildren<TranslationText>().Select(t => t.GetComponent<tk2dTextMesh>().text));
		foreach(string lang in new[] { "en", "fr" }) {
			string[] lines=File.ReadAllText(Path.Combine(dir, "src/Resources/Languages/string-"+lang+".txt")).Split('\n');
			// Splitting n entries of three lines, each closed by a blank line, yields 3n+1 pieces,
			// so the count mod 3 is 1.
			Assert.Equal(1, lines.Length%3);
			for(int i=0;i+1<lines.Length;i+=3)
				Assert.True(lines[i].StartsWith("msgid \"") && lines[i+1].StartsWith("msgstr \"") && lines[i+2]=="", lines[i]);
			// Substring(7, length-8) strips the leading msgid and quote and the closing quote,
			// which leaves the key.
			Assert.Empty(keys.Except(lines.Where(l => l.StartsWith("msgid")).Select(l => l.Substring(7, l.Length-8))));
		}
		Assert.True(TextManager.LoadLanguage("string-fr"));
		Assert.Equal("Boutique d'étoiles", TextManager.GetText("StarStore"));
		// This entry has no closing blank line, which checks that the last entry still loads
		// without one.
		string last=Path.Combine(AppContext.BaseDirectory, "Resources/Languages/string-last.txt");   // no blank line at its end
		File.WriteAllText(last, "msgid \"Pause\"\nmsgstr \"Halte\"\n\nmsgid \"Warning\"\nmsgstr \"Alerte\"");
		Assert.True(TextManager.LoadLanguage("string-last"));
		// The file is deleted before the lookup, so the text must already be held from the load.
		File.Delete(last);
		Assert.Equal("Alerte", TextManager.GetText("Warning"));
	}
}
