using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runtime state of one volley inside a wave.
/// </summary>
[System.Serializable]
public class TypeShoot {
	public int nbShoot;
	public float angleCur;
	
	[HideInInspector]
	public float nextShootTime;
}

/// <summary>
/// A pattern of nbWave waves of nbShoot shots each. Angles start at angleBeg and step by angleInc.
/// Hidden fields do not appear in the Inspector.
/// </summary>
[System.Serializable]
public class TypeWaveShoot {
	public int nbShoot;
	public int nbWave;
	public float angleBeg;
	public float angleInc;
	public float rateShoot;
	public float rateWave;
	public float time;
	public int idShoot;
	
	[HideInInspector]
	public float speedLaser;
	[HideInInspector]
	public float damageLaser;
	[HideInInspector]
	public string laser=null;
	[HideInInspector]
	public Vector2 offset;
	
	[HideInInspector]
	public List<TypeShoot> listShoot=new List<TypeShoot>();
	
	[HideInInspector]
	public float nextWaveTime;
	
	public TypeWaveShoot() {
	}
}

[System.Serializable]
public class Shoot {
	//laser prefab Name
	public string laser=null;
	
	//speed for laser
	public float speedLaser;
	
	//cumulate damage hit per seconds
	public float damageLaser;
	
	//delay between every shoot
	public float shootRate;
	
	//time delay before the first shoot
	public float firstTimeShoot;
	
	//offset of shoot
	public Vector2 offset;
	[HideInInspector]
	public float nextShootTime;
	
	public TypeWaveShoot waveShoot=null;
	
	public Shoot() {
		
	}
}

[System.Serializable]
public class Boom {
	public Vector2 offset;
	public float scale=1;
	public float time;
	
	[HideInInspector]
	public bool finish=false;
	
	public Boom() {
		
	}
	
	/// <summary>
	/// The copy takes only the settings and leaves finish false, so each copy starts unfinished.
	/// </summary>
	public Boom clone() {
		Boom boom=new Boom();
		
		boom.scale=scale;
		boom.offset=offset;
		boom.time=time;
		
		return boom;
	}
}

/// <summary>
/// Per-enemy tuning edited in the Inspector.
/// </summary>
public class EnemyInfoScript : MonoBehaviour {
	//list of the every laser attack
	public List<Shoot> listShoot;
	
	//life of the ship
	public int life;
	
	//speed displacement of the ship (0=no speed)
	public float speed;
	
	//boss ship (0=no boss, -1=puppet, 1=boss)
	public int boss;
	
	//boom list of the ship at the destroy(you can put a offset for panel and time for the rate a explosion)
	public List<Boom> listBoom;
	
	//score get when the ship is destroy
	public int score;
	
	//cumulate damage hit when touch the player and delay between every collision
	public int damageCollision;
	
	public EnemyInfoScript() {}
}
