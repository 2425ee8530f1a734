/*
 * Plays the Game scene through TestGame's scripted commands (waits, taps, touches, back, sleep and
 * wake) and checks the engine's printed lines, GameManagerScript and ManagerScript state, and
 * PlayerPrefs. startLevel1 walks the main menu into level 1. shootShip drops an enemy laser on the
 * ship's spot, and shootEnemy drops a player shot on a point; each then waits just long enough for
 * the hit to land. Most walk-throughs end by asserting that Engine.Errors stayed at zero.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The Game scene as the player meets it: loading, a level of Evolution, losing, pause, winning, and the
// rules behind them (hits on enemies, the level reader, the end screen's saves).
public class GameTests
{
	// On a first launch the main menu's Evolution starts level 1 on easy; returns once the ship has flown in.
	static void startLevel1(params string[] menu) {
		// The first wait lets the menu come up before any tap. The extra menu commands run before
		// Evolution is tapped.
		TestGame.Do("wait 4");
		TestGame.Do(menu);
		TestGame.Do("tap Evolution", "wait 5");
	}

	static void shootShip(float damage) {
		// The laser is placed on the ship's own position, so it hits without travelling. Its
		// damage is set after Put so the test, not the prefab, decides the hit.
		TestGame.Put("LaserEnemy", TestGame.Ship().transform.position.x, TestGame.Ship().transform.position.y).GetComponent<LaserScript>().damage=damage;
		TestGame.Do("wait 0.1");
	}

	static void shootEnemy(float x, float y, float damage, float distMaxAoe=0) {
		// A positive reach picks the Missile prefab and turns on area damage; otherwise a plain
		// shot is placed with aoe off.
		LaserScript laser=TestGame.Put(distMaxAoe > 0 ? "Missile" : "LaserFire", x, y).GetComponent<LaserScript>();
		laser.damage=damage;
		laser.aoe=distMaxAoe > 0;
		laser.distMaxAoe=distMaxAoe;
		TestGame.Do("wait 0.04");
	}

	[Fact]
	public void LoadingShowsGrowingDotsUntilTheGameIsLoaded() {
		TestGame.Boot();
		TestGame.Do("wait 4", "tap Evolution", "wait 3");
		Assert.True(TestGame.Has("[text] LoadingText: Loading"));
		Assert.False(TestGame.Has("[scene] Game"));
		TestGame.Do("wait 1");
		Assert.True(TestGame.Has("[text] LoadingText: Loading."));
		Assert.True(TestGame.Has("[scene] Game"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void EnemiesComeMoveAndShootTheShipFollowsTheFingerAndKillsThemForScoreAndStars() {
		TestGame.Boot();
		startLevel1();
		GameObject enemy=Engine.FindActive("Enemy01(Clone)");
		float y=enemy.transform.position.y;
		TestGame.Do("wait 0.2");
		Assert.Equal(y-32, enemy.transform.position.y, 1);   // 80 a second in the 320x480 frame
		TestGame.Do("touch 320 300", "wait 0.1", "touch 420 300", "wait 0.6");
		Assert.Equal(420, TestGame.Ship().transform.position.x, 0);
		TestGame.Do("touch 320 300", "wait 0.6", "release", "wait 3");
		Assert.True(TestGame.Has("[text] Score: 000000100"));
		TestGame.Do("wait 6");
		Assert.NotNull(Engine.FindActive("LaserEnemy(Clone)"));
		Assert.True(GameManagerScript.Instance.nbStar > 0);
		Assert.True(TestGame.Has("[sound] Star"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void InDirectModeTheShipGoesAboveTheFinger() {
		TestGame.Boot();
		startLevel1("tap Options", "wait 1", "tap Move", "wait 1", "tap Ok", "wait 0.5", "tap Back", "wait 1");
		// In direct mode the ship heads for the touch itself and holds itself 60 above the finger.
		TestGame.Do("touch 200 200", "wait 1");
		Assert.Equal(200, TestGame.Ship().transform.position.x, 0);
		Assert.Equal(260, TestGame.Ship().transform.position.y, 0);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void HitsTakeLifeANewShipComesWithWeaponsOneLevelDownAndTheLastLifeEndsTheGame() {
		TestGame.Boot();
		PlayerPrefs.SetInt("up7", 1);   // Fire bought once: a fire bonus lifts the shot to level 1
		startLevel1();
		TestGame.Do("wait 3");
		TestGame.Put("bonusFire", TestGame.Ship().transform.position.x, TestGame.Ship().transform.position.y);
		TestGame.Do("wait 0.1");
		Assert.Equal(1, GameManagerScript.Instance.listLevelShoot[0]);
		// Half of 30 is 15, more than the 10 of life, so one hit destroys the ship at once and the
		// life counter shows X0.
		shootShip(30);   // 30 x 0.5 on easy of 10
		Assert.Null(TestGame.Ship());
		Assert.True(TestGame.Has("[text] NbLife: X0"));
		// The new ship comes between 0.9 s and 1.1 s after the loss, with its fire level back to
		// 0, one below what the bonus gave.
		TestGame.Do("wait 0.9");
		Assert.Null(TestGame.Ship());
		TestGame.Do("wait 0.2");
		Assert.NotNull(TestGame.Ship());
		Assert.Equal(0, GameManagerScript.Instance.listLevelShoot[0]);
		TestGame.Do("wait 3.5");
		// With no lives left this hit ends the game. Game over writes the star total and the
		// first-launch flag, while levelMax stays at 1 and lastLevel at 0.
		shootShip(30);
		Assert.True(TestGame.Has("[text] StageClear: Game over"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelMax", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("lastLevel", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("noFirstLaunch"));
		Assert.Equal(GameManagerScript.Instance.nbStar, PlayerPrefs.GetInt("nbStar"));
		TestGame.Do("tap Retry", "wait 5");
		// Retry restarts the level with the lives and the score reset.
		Assert.Equal(2, GameManagerScript.Instance.nbLife);
		Assert.NotNull(TestGame.Ship());
		Assert.True(TestGame.Has("[text] Score: 000000000"));
		TestGame.Do("wait 3");
		// Two more hits, spaced past the new ship's arrival, end the retried game so the end
		// screen's Upgrade button can be tapped.
		shootShip(30);
		TestGame.Do("wait 4.5");
		shootShip(30);
		TestGame.Do("tap Upgrade", "wait 2");
		Assert.True(TestGame.Has("[scene] MenuScene"));
		Assert.Equal(MenuType.UpgradeMenu, ManagerScript.Instance.menu);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void DefenseUpgradesLessenTheHits() {
		TestGame.Boot();
		startLevel1();
		TestGame.Do("wait 3");
		// Half of 8 on easy is 4 of the 10 life, which leaves the bar at 0.6.
		shootShip(8);   // 8 x 0.5 on easy of 10
		Assert.Equal(0.6f, Engine.FindActive("LifeBar").transform.localScale.x, 3);
		PlayerPrefs.SetInt("up5", 3);
		// The Defense pref is set first, then the test exits to the menu and starts a new game so
		// that game plays at the new level.
		TestGame.Do("tap Pause", "wait 0.1", "tap Exit", "wait 3", "tap Evolution", "wait 8");
		shootShip(8);   // and x 0.4 at Defense 3
		// 8 x 0.5 x 0.4 = 1.6 of 10, which leaves 0.84.
		Assert.Equal(0.84f, Engine.FindActive("LifeBar").transform.localScale.x, 3);
	}

	[Fact]
	public void PauseButtonBackKeyAndSleepStopTheGame() {
		TestGame.Boot();
		startLevel1();
		TestGame.Do("tap Pause", "wait 1");
		Assert.True(GameManagerScript.Instance.pause);
		Assert.True(TestGame.Has("[text] PauseTitle: Pause"));
		// Back opens the pause just as the button does, and a second back resumes. Sleep then
		// pauses the game as well.
		TestGame.Do("tap Resume", "wait 0.1", "back", "wait 0.5");
		Assert.True(GameManagerScript.Instance.pause);
		TestGame.Do("back", "wait 0.1");
		Assert.False(GameManagerScript.Instance.pause);
		TestGame.Do("sleep", "wait 0.5");
		Assert.True(GameManagerScript.Instance.pause);
		// The pause menu's MoreGames and Exit buttons still answer after wake.
		TestGame.Do("wake", "tap MoreGames");
		Assert.True(TestGame.Has("[native] showMoreGames"));
		TestGame.Do("tap Exit", "wait 3");
		Assert.True(TestGame.Has("[scene] MenuScene"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void ClearingLevel1ShowsStageClearSavesTheProgressAndNextGoesOn() {
		File.Delete("cloud.txt");
		// Booting with fresh false keeps this prefs file. The 36 s of the level then crosses the
		// 20-hour mark, so ach.TimePlayed is submitted at the end. Deleting the cloud file keeps
		// earlier cloud values from coming back.
		File.WriteAllText("playerprefs.txt", "timePlayed=71990\n");   // 10 s short of 20 hours
		TestGame.Boot(640, 960, false);
		startLevel1();
		TestGame.Do("wait 36");
		Assert.True(TestGame.Has("[text] StageClear: Stage clear"));
		int stars=GameManagerScript.Instance.nbStar;
		Assert.True(TestGame.Has("[text] Stars: "+stars));
		// Clearing level 1 opens level 2, stores the level's stars under nbStar0 and in the total,
		// and sends levelMax to the cloud.
		Assert.Equal(2, PlayerPrefs.GetInt("levelMax"));
		Assert.Equal(1, PlayerPrefs.GetInt("lastLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("noFirstLaunch"));
		Assert.Equal(stars, PlayerPrefs.GetInt("nbStar0"));
		Assert.Equal(stars, PlayerPrefs.GetInt("nbStar"));
		Assert.True(TestGame.Has("[native] saveIntForCloud levelMax 2"));
		Assert.True(TestGame.Has("[native] submitAchievement ach.UnlockSurvival 100"));
		Assert.True(TestGame.Has("[native] submitAchievement ach.TimePlayed 100"));
		// Next starts level 2. Two hits there end it, and the end screen's Home goes back to the
		// main menu.
		TestGame.Do("tap Next", "wait 5");
		Assert.Equal(2, ManagerScript.Instance.level);
		Assert.NotNull(TestGame.Ship());
		shootShip(30);
		TestGame.Do("wait 4.5");
		shootShip(30);
		TestGame.Do("tap Home", "wait 2");
		Assert.True(TestGame.Has("[scene] MenuScene"));
		Assert.Equal(MenuType.MainMenu, ManagerScript.Instance.menu);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void PlayerShotsHitEnemiesByTheAttackRatio() {
		TestGame.Boot();
		startLevel1();
		GameObject enemy=TestGame.Put("Enemy01", 100, 600);   // life 2, off the ship's line
		// Two shots of 1.5 make 3 against a life of 2: the enemy survives the first and dies on
		// the second. The asserts use the implicit bool of a Unity object, which turns false once
		// the object is destroyed.
		shootEnemy(100, 600, 1.5f);
		Assert.True(enemy);
		shootEnemy(100, 600, 1.5f);
		Assert.False(enemy);
		TestGame.Boot();
		PlayerPrefs.SetInt("up9", 3);   // Attack 3: shots count double
		startLevel1();
		enemy=TestGame.Put("Enemy01", 100, 600);
		// At Attack 3 a shot of 1 counts as 2, enough to kill in one hit.
		shootEnemy(100, 600, 1);
		Assert.False(enemy);
	}

	[Fact]
	public void AnAoeShotHurtsTheEnemiesWithinItsReach() {
		TestGame.Boot();
		startLevel1();
		GameObject hit=TestGame.Put("Enemy01", 100, 600), near=TestGame.Put("Enemy01", 170, 600), far=TestGame.Put("Enemy01", 190, 600);
		shootEnemy(100, 600, 2, 40);   // reach 40 x Mul 2 = 80 pixels
		Assert.False(hit);
		// near is 70 away, inside the 80-pixel reach, and far is 90 away, outside it.
		Assert.False(near);
		Assert.True(far);
	}

	[Theory]
	[InlineData(0, 3)]
	[InlineData(1, 4)]
	[InlineData(2, 6)]
	public void TheLevelReaderTakesTheCountOfTheDifficulty(int diff, int nb) {
		TestGame.StartLevel(GameType.Evolution, 2, diff);   // level 2 opens with nb 4, nbEasy 3, nbHard 6
		// info.nb holds the count chosen for the difficulty: 0 takes nbEasy, 1 takes nb and 2
		// takes nbHard.
		Assert.Equal(nb, Engine.FindActive("GeneratorEnemy(Clone)").GetComponent<GeneratorEnemyScript>().info.nb);
	}

	[Fact]
	public void TheLevelReaderDropsWhatCountsZero() {
		TestGame.StartLevel(GameType.Evolution, 1, 0);   // level 1's last wave has nbEasy 0: six of its seven objects come
		TestGame.Do("wait 22");
		// Each object that comes logs a "Time :" line, so counting those lines counts the objects
		// that came.
		Assert.Equal(6, Engine.Lines.Count(l => l.StartsWith("[log] Time :")));
	}

	// A phone set to French writes 0,8; the levels' 0.8 still reads.
	[Fact]
	public void TheLevelReaderReadsDecimalPointsInAnyLanguage() {
		TestGame.StartLevel(GameType.Evolution, 1, 0);
		// The culture is changed after the first load, so the reload reads the level under French
		// number rules. The finally block puts the invariant culture back for the other tests.
		CultureInfo.CurrentCulture=new CultureInfo("fr-FR");
		try {
			TransManager.Instance.LoadScene("LoadingScene", true);
			TestGame.Do("wait 5");
			Assert.Equal(0, Engine.Errors);
		} finally {
			CultureInfo.CurrentCulture=CultureInfo.InvariantCulture;
		}
	}
}
