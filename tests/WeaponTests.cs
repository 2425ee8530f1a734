using System.Linq;
using UnityEngine;
using Xunit;

// The game's weapons, bonuses, bomb, boss, Survival and bought upgrades, and the rules behind them
// (hits and the level's end are in GameTests).
public class WeaponTests
{
	// A drag to the left edge, where level 1 sends nothing for its first 17 seconds.
	static void aside() { TestGame.Do("touch 320 300", "wait 0.1", "touch 80 300", "wait 1", "release"); }

	static string levels() { return string.Join(",", GameManagerScript.Instance.listLevelShoot.Take(4)); }   // fire, arc, missile, big laser
	static bool shown(string name) { return Engine.FindActive(name).renderer.enabled; }
	static float gauge(string bar) { return Engine.FindActive(bar).transform.localScale.x; }

	static void pick(string bonus, int times=1) {
		for(int i=0;i<times;++i) {
			TestGame.Put(bonus, TestGame.Ship().transform.position.x, TestGame.Ship().transform.position.y);
			TestGame.Do("wait 0.1");
		}
	}

	// An enemy shot at the ship (dy 0) or at the top of its shield (dy 50), as the enemies fire them.
	static void laser(float damage, float dy=0) {
		TestGame.Put("LaserEnemy", TestGame.Ship().transform.position.x, TestGame.Ship().transform.position.y+dy).GetComponent<LaserScript>().damage=damage;
	}
	static void shoot(float damage, float dy=0) {
		laser(damage, dy);
		TestGame.Do("wait 0.3");
	}

	[Fact]
	public void WeaponsRiseByPickupExcludeOneAnotherAndShowOnTheHud() {
		TestGame.StartLevel(GameType.Evolution, 1, 0, "up1=2", "up3=1", "up6=1", "up7=2");
		aside();
		pick("BonusBigLaser");
		TestGame.Do("wait 1");   // the last fire shots leave the screen
		Assert.Equal("-1,-1,-1,0", levels());
		Assert.True(TestGame.Has("[text] LvlPrimary: 1/1") && shown("IconBigLaser"));
		GameObject near=TestGame.Put("Enemy01", 80, 400), far=TestGame.Put("Enemy04", 80, 800);   // life 2 and 12; the beam deals 1
		TestGame.Do("wait 0.3");
		Assert.True(!near && far);
		TestGame.Do("wait 1.9");   // 10 hits in 2 s
		Assert.True(far);
		TestGame.Do("wait 0.6");
		Assert.False(far);
		pick("bonusFire", 2);
		Assert.Equal("1,-1,-1,-1", levels());
		Assert.Null(Engine.FindActive("BigLaser"));
		Assert.True(TestGame.Has("[text] LvlPrimary: 1/2") && shown("IconFire") && !shown("IconBigLaser"));
		pick("bonusMissile");
		TestGame.Do("wait 1");
		Assert.Equal("1,-1,0,-1", levels());
		Assert.True(TestGame.Has("[text] LvlSecondary: 1/1") && shown("IconMissile"));
		Assert.True(Engine.FindActive("Missile(Clone)") && Engine.FindActive("LaserFire(Clone)"));
		pick("BonusArc");
		Assert.Equal("-1,0,0,-1", levels());
		Assert.True(shown("IconArc") && !shown("IconFire") && shown("IconMissile"));
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void ShieldHealthMiniShipsAndStarsWork() {
		TestGame.StartLevel(GameType.Evolution, 1, 0, "up2=1");   // shield 5 x 1.5; hits count half on easy
		aside();
		TestGame.Do("wait 2");
		pick("bonusShield");
		shoot(6, 50);
		Assert.Equal(0.6f, gauge("ShieldBar"), 3);
		TestGame.Put("Enemy01", TestGame.Ship().transform.position.x, TestGame.Ship().transform.position.y+60);   // a ram of 3
		TestGame.Do("wait 0.3");
		Assert.Equal(0.4f, gauge("ShieldBar"), 3);
		Assert.Equal(1, gauge("LifeBar"), 3);
		pick("bonusShield");
		TestGame.Do("wait 0.2");
		Assert.Equal(1, gauge("ShieldBar"), 3);
		shoot(20, 50);
		Assert.Equal(0, gauge("ShieldBar"), 3);
		Assert.False(TestGame.Ship().GetComponent<ShipScript>().shieldIsActive);
		shoot(12);
		Assert.Equal(0.4f, gauge("LifeBar"), 3);
		pick("BonusHealth");   // half the life on easy
		TestGame.Do("wait 0.2");
		Assert.Equal(0.9f, gauge("LifeBar"), 3);
		pick("BonusMini", 3);
		TestGame.Do("wait 0.5");
		Assert.True(Engine.FindActive("MiniLeft") && Engine.FindActive("MiniRight") && Engine.FindActive("LaserMini(Clone)"));
		int stars=GameManagerScript.Instance.nbStar;
		pick("BonusStar");
		Assert.Equal(stars+3, GameManagerScript.Instance.nbStar);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void TheBombHurtsEveryEnemyWaitsItsRateAndTurnsOffAtZero() {
		TestGame.StartLevel(GameType.Evolution, 1, 0, "up0=1");
		Assert.True(TestGame.Has("[text] NbBomb: X2"));
		GameObject small=TestGame.Put("Enemy01", 100, 600), gunship=TestGame.Put("Enemy02", 200, 700), heavy=TestGame.Put("Enemy04", 560, 800);
		TestGame.Do("tap Bomb", "wait 0.1");   // 10 to each
		Assert.True(!small && !gunship && heavy);
		Assert.True(TestGame.Has("[text] NbBomb: X1") && TestGame.Has("[sound] Explosion"));
		TestGame.Do("tap Bomb", "wait 0.1");
		Assert.True(heavy);
		TestGame.Do("wait 1", "tap Bomb", "wait 0.1", "tap Bomb");
		Assert.False(heavy);
		Assert.True(TestGame.Has("[text] NbBomb: X0") && TestGame.Has("[tap] Bomb is not enabled"));
		Assert.Equal(0, Engine.Errors);
	}

	// The bonuses the boss dropped at the top of the screen, by name ("bonusShield" ...).
	static string[] drops() {
		return GameObject.FindGameObjectsWithTag("Bonus").Where(b => b.transform.position.y > 700 && b.name!="BonusStar(Clone)")
			.Select(b => b.name.Replace("(Clone)", "")).ToArray();
	}

	static GameObject waitFor(string name) {
		for(int i=0;i<300 && !Engine.FindActive(name);++i)
			TestGame.Do("wait 0.1");
		return Engine.FindActive(name);
	}

	// A player shot that kills the boss; its death turns off the boss bonuses.
	static void kill(GameObject boss) {
		TestGame.Put("LaserFire", boss.transform.position.x, boss.transform.position.y).GetComponent<LaserScript>().damage=1000;
		TestGame.Do("wait 0.1");
		Assert.True(!boss && !GameManagerScript.Instance.bossIsActive);
	}

	[Fact]
	public void TheBossComesAfterTheWarningFiresItsBeamDropsBonusesAndItsDeathEndsTheLevel() {
		TestGame.StartLevel(GameType.Evolution, 5, 0, "up4=3", "up5=3", "up7=1");
		GameObject warning=waitFor("Warning(Clone)");
		Assert.True(TestGame.Has("[text] WarningText: Warning!") && TestGame.Has("[sound] Warning"));
		TestGame.Do("wait 1.1");
		Assert.False(warning.renderer.enabled);
		GameObject boss=waitFor("Boss0(Clone)");
		float t0=Time.fixedTime;
		Assert.True(TestGame.Has("[music] MusicBoss") && SoundManager.Instance.listAudio[0].volume < 0.1f);
		GameObject beam=Engine.FindActive("Beam");
		Vector3 pos=boss.transform.position;
		TestGame.Do("wait 2.1");
		Assert.False(warning);
		Assert.Equal(1, SoundManager.Instance.listAudio[0].volume);
		Assert.NotEqual(pos, boss.transform.position);
		Assert.False(beam.renderer.enabled);
		TestGame.Do("wait 1");
		Assert.True(beam.renderer.enabled);
		bool hit=false;   // the impact on the ship as the boss goes over it
		for(int i=0;i<300 && !hit;++i) {
			TestGame.Do("wait 0.02");
			hit=Mathf.Abs(Engine.FindActive("Impact").transform.position.y-TestGame.Ship().transform.position.y) < 40;
		}
		Assert.True(hit);
		TestGame.Do("wait "+(t0+9.85f-Time.fixedTime));
		Assert.Empty(drops());
		TestGame.Do("wait 0.2");
		Assert.Single(drops());
		for(int i=0;i<20 && !TestGame.Has("Game over");++i) {   // lost while the boss lives
			if(TestGame.Ship())
				laser(1000);
			TestGame.Do("wait 0.5");
		}
		TestGame.Do("tap Retry");
		bool dropped=false;   // none in the replayed level's first 7 s, before its own bonuses
		for(int i=0;i<35;++i) {
			TestGame.Do("wait 0.2");
			dropped|=drops().Length > 0;
		}
		Assert.False(dropped);
		kill(boss);
		waitFor("Warning(Clone)");   // a second fade-out, after the boss music's fade-in, takes its 2 s too
		TestGame.Do("wait 0.1");
		Assert.True(SoundManager.Instance.listAudio[0].volume > 0.9f);
		boss=waitFor("Boss0(Clone)");
		TestGame.Do("wait 2");
		kill(boss);
		TestGame.Do("wait 25");
		Assert.True(TestGame.Has("[text] StageClear: Stage clear"));
		Assert.Equal(0, Engine.Errors);
	}

	// Lost while the warning fades the music out: the music that Retry starts plays on.
	[Fact]
	public void RetryDuringTheWarningsFadeOutKeepsTheMusic() {
		TestGame.StartLevel(GameType.Evolution, 5, 0);
		TestGame.Do("wait 3");
		shoot(1000);
		waitFor("Warning(Clone)");
		shoot(1000);
		Assert.True(TestGame.Has("[text] StageClear: Game over"));
		TestGame.Do("tap Retry", "wait 2.5");
		Assert.Equal(1, SoundManager.Instance.listAudio[0].volume);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void SurvivalGoesOnWithoutAStopAndSendsTheScoreAtGameOver() {
		TestGame.Boot();
		PlayerPrefs.SetInt("noFirstLaunch", 1);
		TestGame.Do("wait 4", "tap Survival", "wait 5");
		GameObject first=TestGame.Ship();
		int score=0, stars=0;
		for(int i=0;i<50 && ManagerScript.Instance.level==1;++i) {
			score=GameManagerScript.Instance.Score;
			stars=GameManagerScript.Instance.nbStar;
			TestGame.Do("wait 1");
		}
		Assert.True(TestGame.Has("[native] track /game/Survival/easy/2/next"));
		Assert.False(TestGame.Has("[text] StageClear"));
		Assert.Same(first, TestGame.Ship());
		Assert.True(score > 0 && stars > 0 && GameManagerScript.Instance.Score >= score && GameManagerScript.Instance.nbStar >= stars);
		shoot(30);
		TestGame.Do("wait 4.5");
		shoot(30);
		Assert.True(TestGame.Has("[native] submitScore com.renrivan.shooter.survivalscore "+GameManagerScript.Instance.Score));
		TestGame.Do("wait 30");   // the level's last enemies go by; the end screen stays on level 2
		Assert.Equal(2, ManagerScript.Instance.level);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void BoughtUpgradesShowInTheGame() {
		TestGame.StartLevel(GameType.Evolution, 1, 0, "up0=2", "up2=3", "up4=2", "up7=1", "up8=2");
		Assert.True(TestGame.Has("[text] NbBomb: X3") && TestGame.Has("[text] NbLife: X3"));
		Assert.Equal(0.82f, Engine.FindActive("LifeFrame").transform.localScale.x, 3);
		aside();
		TestGame.Do("wait 2");
		shoot(8);   // 4 of 10 x 1.6
		Assert.Equal(0.75f, gauge("LifeBar"), 3);
		pick("bonusShield");
		shoot(10, 50);   // 5 of 5 x 2.5
		Assert.Equal(0.6f, gauge("ShieldBar"), 3);
		pick("bonusFire", 3);
		Assert.True(levels().StartsWith("1,") && TestGame.Has("[text] LvlPrimary: 1/1"));
		Assert.Equal(0, Engine.Errors);
	}

	// A pickup lifts its weapon one level up to the limit its upgrade sets (fire one more); fire, arc and
	// big laser exclude one another, the missile stacks; an unbought weapon's pickup changes nothing.
	[Theory]
	[InlineData("up7=2", "bonusFire,bonusFire,bonusFire", "2,-1,-1,-1")]
	[InlineData("up1=2", "BonusArc,BonusArc,BonusArc", "-1,1,-1,-1")]
	[InlineData("up3=3", "BonusBigLaser,BonusBigLaser,BonusBigLaser,BonusBigLaser", "-1,-1,-1,2")]
	[InlineData("up6=2,up7=1", "bonusFire,bonusMissile,bonusMissile,bonusMissile", "1,-1,1,-1")]
	[InlineData("up1=1,up6=1", "bonusMissile,BonusArc,BonusArc", "-1,0,0,-1")]
	[InlineData("up1=1,up7=1", "BonusArc,bonusFire", "0,-1,-1,-1")]
	[InlineData("up0=0", "BonusArc,bonusMissile,BonusBigLaser", "0,-1,-1,-1")]
	public void APickupRisesToItsLimitAndExcludesTheOthers(string ups, string bonuses, string expected) {
		TestGame.StartLevel(GameType.Evolution, 1, 0, ups.Split(','));
		foreach(string bonus in bonuses.Split(','))
			pick(bonus);
		Assert.Equal(expected, levels());
	}

	[Fact]
	public void ADeathTakesEachWeaponOneLevelDownAndFallsBackOnTheFire() {
		TestGame.StartLevel(GameType.Evolution, 1, 0, "up1=2", "up3=1", "up6=2", "up8=1");
		pick("BonusArc", 2);
		pick("bonusMissile");
		TestGame.Do("wait 3");
		shoot(30);
		TestGame.Do("wait 1");
		Assert.Equal("-1,0,-1,-1", levels());
		pick("BonusBigLaser");
		TestGame.Do("wait 3.5");
		shoot(30);
		TestGame.Do("wait 1");
		Assert.Equal("0,-1,-1,-1", levels());
	}

	[Fact]
	public void TwoHitsInOneStepCostOneLife() {
		TestGame.StartLevel(GameType.Evolution, 1, 0);
		TestGame.Do("wait 3");
		laser(30);
		shoot(30);
		Assert.Equal(1, GameManagerScript.Instance.nbLife);
		TestGame.Do("wait 4.5");
		laser(30);
		shoot(30);
		TestGame.Do("wait 2");
		Assert.Null(TestGame.Ship());
		Assert.Equal(0, Engine.Errors);
	}

	// While the boss lives a bonus drops each timeBossBonus: shield, health, mini, and the bought weapons.
	[Theory]
	[InlineData("up0=0", "BonusHealth,BonusMini,bonusShield")]
	[InlineData("up7=1", "BonusHealth,BonusMini,bonusFire,bonusShield")]
	[InlineData("up1=1,up3=1,up6=1,up7=1", "BonusArc,BonusBigLaser,BonusHealth,BonusMini,bonusFire,bonusMissile,bonusShield")]
	public void TheBossDropsOnlyBonusesOfBoughtWeapons(string ups, string pool) {
		TestGame.StartLevel(GameType.Evolution, 5, 0, ups.Split(','));
		waitFor("Boss0(Clone)");
		GameManagerScript.Instance.timeBossBonus=0.02f;
		TestGame.Do("wait 2");
		Assert.Equal(pool, string.Join(",", drops().Distinct().OrderBy(n => n, System.StringComparer.Ordinal)));
	}

	// The ship flown into the boss: its beam starts inside the shield, so its ray meets the ship first.
	[Fact]
	public void TheBossBeamStartingInsideTheShieldHitsTheShield() {
		TestGame.StartLevel(GameType.Evolution, 5, 0, "up2=3");
		waitFor("Boss0(Clone)");
		pick("bonusShield");
		TestGame.Do("wait 3.5");
		Transform beam=Engine.FindActive("BossLaser").transform;
		TestGame.Ship().transform.position=beam.position-new Vector3(0, 40, 0);
		TestGame.Do("wait 0.3");
		Assert.True(gauge("ShieldBar") < 1);
		Assert.Equal(1, gauge("LifeBar"), 3);
		Assert.Equal(0, Engine.Errors);
	}

	[Fact]
	public void SurvivalWrapsToLevel0OnTheNextDifficultyUpToHard() {
		TestGame.StartLevel(GameType.Survival, 10, 1);
		GameManagerScript.Instance.nextLevel(false);
		Assert.True(TestGame.Has("[native] track /game/Survival/hard/0/next"));
		ManagerScript.Instance.level=10;
		GameManagerScript.Instance.nextLevel(false);
		Assert.Equal("0 2", ManagerScript.Instance.level+" "+ManagerScript.Instance.diff);
	}
}
