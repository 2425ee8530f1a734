// Stand-in for the Game scene's ship prefabs (Ship, ShipInfo with the weapon levels) and the shot prefabs
// that the weapons name, as the editor's asset files would hold them.
using UnityEngine;
using System.Collections.Generic;

public static partial class GameScene
{
	static void RegisterShip() {
		Scenes.Prefab("Ship", Ship);
		Scenes.Prefab("ShipInfo", ShipInfo);
		Scenes.Prefab("LaserFire", mul => Shot("LaserFire", "LaserPlayer", 4*mul, 14*mul));
		Scenes.Prefab("LaserArc", mul => Shot("LaserArc", "LaserPlayer", 6*mul, 10*mul));
		Scenes.Prefab("LaserMini", mul => Shot("LaserMini", "LaserPlayer", 3*mul, 10*mul));
		Scenes.Prefab("LaserEnemy", mul => Shot("LaserEnemy", "LaserEnemy", 8*mul, 8*mul));
		Scenes.Prefab("Missile", mul => {
			GameObject go=Shot("Missile", "LaserPlayer", 8*mul, 18*mul);
			go.AddComponent<MissileScript>().speedTrail=1;
			return go;
		});
		Scenes.Prefab("Explosion", mul => Animated("Explosion"));
	}

	static GameObject Animated(string name) {
		GameObject go=new GameObject(name);
		go.AddComponent<Renderer>();
		go.AddComponent<tk2dAnimatedSprite>();
		return go;
	}

	static GameObject Shot(string name, string layer, float w, float h) {
		GameObject go=Sprite(null, name, 0, 0);
		go.tag="Laser";
		go.layer=LayerMask.NameToLayer(layer);
		Box(go, w, h);
		go.AddComponent<LaserScript>();
		return go;
	}

	static GameObject Ship(float mul) {
		GameObject info=Asset("ShipInfo", mul);
		GameObject explosion=Asset("Explosion", mul);
		GameObject go=Animated("Ship");
		go.tag="Player";
		go.layer=LayerMask.NameToLayer("Player");
		Box(go, 28*mul, 28*mul);
		ShipScript ship=go.AddComponent<ShipScript>();
		ship.explosion=explosion;
		ship.prefabShipInfo=info;
		ship.speedTrail=1;
		ship.trail=Sprite(go, "Trail", 0, -20*mul);
		ship.mini=new GameObject[] { Sprite(go, "MiniLeft", -26*mul, -8*mul), Sprite(go, "MiniRight", 26*mul, -8*mul) };
		ship.shield=Node(go, "Shield", 0, 0);
		ship.shield.layer=LayerMask.NameToLayer("Player");
		Box(ship.shield, 48*mul, 48*mul);
		ShieldScript shield=ship.shield.AddComponent<ShieldScript>();
		shield.Shield=Sprite(ship.shield, "ShieldSprite", 0, 0);
		shield.prefabShipInfo=info;
		ship.bigLaser=Node(go, "BigLaser", 0, 16*mul);
		Beam(ship.bigLaser, "LaserPlayer", 0, 480*mul);
		return go;
	}

	// The beam sits under a holder that its script scales and casts from; its impact is moved along it.
	static BigLaserScript Beam(GameObject holder, string layer, float damage, float length) {
		GameObject beam=Sprite(holder, "Beam", 0, 0);
		beam.layer=LayerMask.NameToLayer(layer);
		BigLaserScript script=beam.AddComponent<BigLaserScript>();
		script.damage=damage;
		script.storm=Sprite(beam, "Storm", 0, 0);
		script.boule=Sprite(beam, "Boule", 0, 0);
		script.impact=Sprite(beam, "Impact", 0, length);
		return script;
	}

	static GameObject ShipInfo(float mul) {
		GameObject go=new GameObject("ShipInfo");
		ShipInfoScript info=go.AddComponent<ShipInfoScript>();
		info.life=10;
		info.shootRate=0.2f;
		info.speed=250;
		info.zoneTouchNeutral=new Vector2(2, 2);
		info.offsetVertical=-30;
		info.lifeShield=5;
		info.lifeBonus=30;
		info.listFireShoot=new List<TypeShootShip> {
			Weapon("LaserFire", 400, 1, 0.2f, 0, Shots(0, 24, 0)),
			Weapon("LaserFire", 400, 1, 0.2f, 0, Shots(-6, 24, 0, 6, 24, 0)),
			Weapon("LaserFire", 400, 1, 0.2f, 0, Shots(-8, 22, 8, 0, 24, 0, 8, 22, -8)),
			Weapon("LaserFire", 400, 1, 0.2f, 0, Shots(-12, 20, 12, -4, 24, 0, 4, 24, 0, 12, 20, -12))
		};
		info.listArcShoot=new List<TypeShootShip> {
			Weapon("LaserArc", 350, 0.8f, 0.25f, 0, Shots(-6, 22, 20, 0, 24, 0, 6, 22, -20)),
			Weapon("LaserArc", 350, 0.8f, 0.25f, 0, Shots(-8, 20, 30, -4, 22, 15, 0, 24, 0, 4, 22, -15, 8, 20, -30)),
			Weapon("LaserArc", 350, 1, 0.25f, 0, Shots(-10, 20, 45, -8, 21, 30, -4, 22, 15, 0, 24, 0, 4, 22, -15, 8, 21, -30, 10, 20, -45))
		};
		info.listMissileShoot=new List<TypeShootShip> {
			Weapon("Missile", 250, 3, 0.8f, 40, Shots(-12, 24, 0)),
			Weapon("Missile", 250, 3, 0.8f, 40, Shots(-12, 24, 0, 12, 24, 0)),
			Weapon("Missile", 250, 3, 0.6f, 50, Shots(-14, 22, 10, -10, 24, 0, 10, 24, 0, 14, 22, -10))
		};
		info.listBigLaserShoot=new List<TypeShootShip> {
			Weapon("", 0, 1, 0.2f, 0, Shots(0, 0, 0)),
			Weapon("", 0, 1.5f, 0.2f, 0, Shots(0, 0, 0)),
			Weapon("", 0, 2, 0.2f, 0, Shots(0, 0, 0))
		};
		info.listBigLaserShoot[1].listShoot[0].scale=1.5f;
		info.listBigLaserShoot[2].listShoot[0].scale=2;
		info.listMiniShoot=new List<TypeShootShip> {
			Weapon("LaserMini", 400, 0.5f, 0.3f, 0, Shots(0, 8, 0)),
			Weapon("LaserMini", 400, 0.5f, 0.3f, 0, Shots(0, 8, 0))
		};
		return go;
	}

	static TypeShootShip Weapon(string laser, float speed, float damage, float rate, float distMaxAoe, List<ShootShip> listShoot) {
		TypeShootShip type=new TypeShootShip();
		type.laser=laser;
		type.speed=speed;
		type.damage=damage;
		type.rate=rate;
		type.aoe=distMaxAoe > 0;
		type.distMaxAoe=distMaxAoe;
		type.listShoot=listShoot;
		return type;
	}

	// Shots(x, y, angle, x, y, angle ...): offsets in the 320x480 frame, angle in degrees (positive to the left).
	static List<ShootShip> Shots(params float[] values) {
		List<ShootShip> list=new List<ShootShip>();
		for(int i=0;i+2<values.Length;i+=3) {
			ShootShip shot=new ShootShip();
			shot.offset=new Vector2(values[i], values[i+1]);
			shot.angle=values[i+2];
			list.Add(shot);
		}
		return list;
	}
}
