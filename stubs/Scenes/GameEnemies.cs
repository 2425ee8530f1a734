// Stand-in for the Game scene's enemy prefabs (Enemy01 to Enemy04, Boss0), bonuses and explosions, as the
// editor's asset files would hold them; speeds and offsets are in the 320x480 frame.
using UnityEngine;
using System.Collections.Generic;

public static partial class GameScene
{
	static void RegisterEnemies() {
		Scenes.Prefab("GeneratorBoom", mul => {
			GameObject explosion=Asset("Explosion", mul);
			GameObject go=new GameObject("GeneratorBoom");
			go.AddComponent<GeneratorBoomScript>().explosion=explosion;
			return go;
		});
		Scenes.Prefab("BonusStar", mul => Bonus("BonusStar", BonusScript.BonusType.Star, mul));
		Scenes.Prefab("BonusArc", mul => Bonus("BonusArc", BonusScript.BonusType.Arc, mul));
		Scenes.Prefab("bonusMissile", mul => Bonus("bonusMissile", BonusScript.BonusType.Missile, mul));
		Scenes.Prefab("bonusFire", mul => Bonus("bonusFire", BonusScript.BonusType.Fire, mul));
		Scenes.Prefab("bonusShield", mul => Bonus("bonusShield", BonusScript.BonusType.Shield, mul));
		Scenes.Prefab("BonusHealth", mul => Bonus("BonusHealth", BonusScript.BonusType.Health, mul));
		Scenes.Prefab("BonusBigLaser", mul => Bonus("BonusBigLaser", BonusScript.BonusType.BigLaser, mul));
		Scenes.Prefab("BonusMini", mul => Bonus("BonusMini", BonusScript.BonusType.Mini, mul));
		// a small ship firing straight down
		Scenes.Prefab("Enemy01", mul => Enemy("Enemy01", 24*mul, 2, 80, 100, 3,
			new List<Shoot> { Gun(0, -12, 1.5f, 2.5f, null) }, Booms(0, 0, 0)));
		// a gunship firing fans of three
		Scenes.Prefab("Enemy02", mul => Enemy("Enemy02", 36*mul, 6, 60, 300, 4,
			new List<Shoot> { Gun(0, -16, 1, 3, Wave(3, 2, -20, 20, 0.1f, 0.6f)) }, Booms(-8, 0, 0, 8, 0, 0.2f)));
		// a fast rammer that does not fire
		Scenes.Prefab("Enemy03", mul => Enemy("Enemy03", 20*mul, 1, 160, 50, 5, new List<Shoot>(), Booms(0, 0, 0)));
		// a slow heavy ship with two guns
		Scenes.Prefab("Enemy04", mul => Enemy("Enemy04", 48*mul, 12, 40, 500, 6,
			new List<Shoot> { Gun(-12, -20, 1, 2, null), Gun(12, -20, 2, 2, null) }, Booms(-12, 0, 0, 12, 0, 0.15f, 0, 8, 0.3f)));
		Scenes.Prefab("Boss0", Boss0);
	}

	static GameObject Bonus(string name, BonusScript.BonusType type, float mul) {
		GameObject go=Sprite(null, name, 0, 0);
		go.tag="Bonus";
		go.layer=LayerMask.NameToLayer("Bonus");
		Box(go, 20*mul, 20*mul);
		BonusScript bonus=go.AddComponent<BonusScript>();
		bonus.type=type;
		bonus.dir=new Vector2(0, -1);
		return go;
	}

	static GameObject Enemy(string name, float size, int life, float speed, int score, int damageCollision, List<Shoot> listShoot, List<Boom> listBoom) {
		GameObject go=Animated(name);
		go.tag="Enemy";
		go.layer=LayerMask.NameToLayer("Enemy");
		Box(go, size, size);
		EnemyInfoScript info=go.AddComponent<EnemyInfoScript>();
		info.listShoot=listShoot;
		info.life=life;
		info.speed=speed;
		info.boss=0;
		info.listBoom=listBoom;
		info.score=score;
		info.damageCollision=damageCollision;
		go.AddComponent<EnemyScript>().enemyInfo=info;
		return go;
	}

	static GameObject Boss0(float mul) {
		GameObject go=Enemy("Boss0", 120*mul, 150, 50, 5000, 10,
			new List<Shoot> { Gun(-40, -24, 2, 3, Wave(5, 3, -40, 20, 0.05f, 0.5f)), Gun(40, -24, 3.5f, 3, Wave(5, 3, -40, 20, 0.05f, 0.5f)), Gun(0, -30, 1, 1.5f, null) },
			Booms(0, 0, 0, -30, 10, 0.2f, 30, -10, 0.4f, -20, -20, 0.6f, 20, 20, 0.8f));
		go.GetComponent<BoxCollider>().size=new Vector3(120*mul, 60*mul, 1);
		go.GetComponent<EnemyInfoScript>().boss=1;
		Beam(Node(go, "BossLaser", 0, -30*mul), "LaserEnemy", 0.4f, -480*mul);
		return go;
	}

	static Shoot Gun(float x, float y, float firstTimeShoot, float shootRate, TypeWaveShoot wave) {
		Shoot shoot=new Shoot();
		shoot.laser="LaserEnemy";
		shoot.speedLaser=150;
		shoot.damageLaser=2;
		shoot.shootRate=shootRate;
		shoot.firstTimeShoot=firstTimeShoot;
		shoot.offset=new Vector2(x, y);
		shoot.waveShoot=wave;
		return shoot;
	}

	static TypeWaveShoot Wave(int nbShoot, int nbWave, float angleBeg, float angleInc, float rateShoot, float rateWave) {
		TypeWaveShoot wave=new TypeWaveShoot();
		wave.nbShoot=nbShoot;
		wave.nbWave=nbWave;
		wave.angleBeg=angleBeg;
		wave.angleInc=angleInc;
		wave.rateShoot=rateShoot;
		wave.rateWave=rateWave;
		return wave;
	}

	// Booms(x, y, time, ...): one explosion (and star) per triple, offset in the 320x480 frame.
	static List<Boom> Booms(params float[] values) {
		List<Boom> list=new List<Boom>();
		for(int i=0;i+2<values.Length;i+=3) {
			Boom boom=new Boom();
			boom.offset=new Vector2(values[i], values[i+1]);
			boom.time=values[i+2];
			list.Add(boom);
		}
		return list;
	}
}
