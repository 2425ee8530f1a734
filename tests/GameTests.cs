using UnityEngine;
using Xunit;

// The Game scene as the player meets it: loading, a level of Evolution, losing, pause, winning, and the
// rules behind them (hits on enemies, the level reader, the end screen's saves).
public class GameTests
{
	// A first launch: the main menu's Evolution starts level 1 on easy; returns once the ship has flown in.
	static void startLevel1(params string[] menu) {
		TestGame.Boot();
		TestGame.Do("wait 4");
		TestGame.Do(menu);
		TestGame.Do("tap Evolution", "wait 5");
	}

	// Level and difficulty as the level select sets them, then the game through the loading screen.
	static void startLevel(int level, int diff) {
		TestGame.Boot();
		TestGame.Do("wait 4");
		ManagerScript.Instance.mode=GameType.Evolution;
		ManagerScript.Instance.level=level;
		ManagerScript.Instance.diff=diff;
		TransManager.Instance.LoadScene("LoadingScene", true);
		TestGame.Do("wait 5");
	}

	static GameObject ship() {
		return GameObject.FindGameObjectWithTag("Player");
	}

	// Puts a shot or enemy from the game's prefabs at a pixel, as the enemies and the ship do.
	static GameObject put(string prefab, float x, float y) {
		return Object.Instantiate(ConfigManager.Instance.GetPrefab(prefab), new Vector3(x, y, -2), Quaternion.identity) as GameObject;
	}

	static void shootShip(float damage) {
		GameObject laser=put("LaserEnemy", ship().transform.position.x, ship().transform.position.y);
		laser.GetComponent<LaserScript>().damage=damage;
		TestGame.Do("wait 0.1");
	}

	static void playerShot(float x, float y, float damage, float distMaxAoe=0) {
		LaserScript laser=put(distMaxAoe > 0 ? "Missile" : "LaserFire", x, y).GetComponent<LaserScript>();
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
		startLevel1();
		GameObject enemy=Engine.FindActive("Enemy01(Clone)");
		float y=enemy.transform.position.y;
		TestGame.Do("wait 0.2");
		Assert.Equal(y-32, enemy.transform.position.y, 1);   // 80 a second in the 320x480 frame
		TestGame.Do("touch 320 300", "wait 0.1", "touch 420 300", "wait 0.6");
		Assert.Equal(420, ship().transform.position.x, 0);
		TestGame.Do("touch 320 300", "wait 0.6", "release", "wait 3");
		Assert.True(TestGame.Has("[text] Score: 000000100"));
		TestGame.Do("wait 6");
		Assert.NotNull(Engine.FindActive("LaserEnemy(Clone)"));
		Assert.True(GameManagerScript.Instance.nbStar > 0);
		Assert.True(TestGame.Has("[sound] Star"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void InDirectModeTheShipGoesWhereTheFingerIs() {
		startLevel1("tap Options", "wait 1", "tap Move", "wait 1", "tap Ok", "wait 0.5", "tap Back", "wait 1");
		TestGame.Do("touch 200 200", "wait 1");
		Assert.Equal(200, ship().transform.position.x, 0);
		Assert.Equal(260, ship().transform.position.y, 0);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void HitsTakeLifeALostLifeBringsANewShipAndTheLastOneEndsTheGame() {
		startLevel1();
		TestGame.Do("wait 3");
		shootShip(30);
		Assert.Null(ship());
		Assert.True(TestGame.Has("[text] NbLife: X0"));
		TestGame.Do("wait 1");
		Assert.NotNull(ship());
		Assert.Equal(0, GameManagerScript.Instance.listLevelShoot[0]);
		TestGame.Do("wait 3.5");
		shootShip(30);
		Assert.True(TestGame.Has("[text] StageClear: Game over"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelMax", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("lastLevel", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("noFirstLaunch"));
		Assert.Equal(PlayerPrefs.GetInt("nbStar0"), GameManagerScript.Instance.nbStar);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void DefenseUpgradesLessenTheHits() {
		startLevel1();
		TestGame.Do("wait 3");
		shootShip(8);   // 8 x 0.5 (easy) of 10
		Assert.Equal(0.6f, Engine.FindActive("LifeBar").transform.localScale.x, 3);
		PlayerPrefs.SetInt("up5", 3);
		TestGame.Do("tap Pause", "wait 0.1", "tap Exit", "wait 3", "tap Evolution", "wait 8");
		shootShip(8);   // and x 0.4 at Defense 3
		Assert.Equal(0.84f, Engine.FindActive("LifeBar").transform.localScale.x, 3);
	}

	[Fact]
	public void PauseButtonBackKeyAndSleepStopTheGame() {
		startLevel1();
		TestGame.Do("tap Pause", "wait 1");
		Assert.True(GameManagerScript.Instance.pause);
		Assert.True(TestGame.Has("[text] PauseTitle: Pause"));
		float y=ship().transform.position.y;
		TestGame.Do("tap Resume", "wait 0.1", "back", "wait 0.5");
		Assert.True(GameManagerScript.Instance.pause);
		TestGame.Do("back", "wait 0.1");
		Assert.False(GameManagerScript.Instance.pause);
		TestGame.Do("sleep", "wait 0.5");
		Assert.True(GameManagerScript.Instance.pause);
		TestGame.Do("wake", "tap MoreGames");
		Assert.True(TestGame.Has("[native] showMoreGames"));
		TestGame.Do("tap Exit", "wait 3");
		Assert.True(TestGame.Has("[scene] MenuScene"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void ClearingLevel1ShowsStageClearSavesTheProgressAndNextGoesOn() {
		startLevel1();
		TestGame.Do("wait 36");
		Assert.True(TestGame.Has("[text] StageClear: Stage clear"));
		int stars=GameManagerScript.Instance.nbStar;
		Assert.True(TestGame.Has("[text] Stars: "+stars));
		Assert.Equal(2, PlayerPrefs.GetInt("levelMax"));
		Assert.Equal(1, PlayerPrefs.GetInt("lastLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("noFirstLaunch"));
		Assert.Equal(stars, PlayerPrefs.GetInt("nbStar0"));
		Assert.Equal(stars, PlayerPrefs.GetInt("nbStar"));
		Assert.True(TestGame.Has("[native] saveIntForCloud levelMax 2"));
		Assert.True(TestGame.Has("[native] submitAchievement ach.UnlockSurvival 100"));
		TestGame.Do("tap Next", "wait 2");
		Assert.Equal(2, ManagerScript.Instance.level);
		Assert.NotNull(ship());
		Assert.Equal(0, Engine.Errors);
	}
}
