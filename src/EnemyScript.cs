/*
 * Drives one enemy per fixed step: unless paused, it plays its listMvt actions in order. Then,
 * only while its position is on screen, it counts down each Shoot and fires it either once or as
 * waves run by updateWave. Player lasers arrive through OnTriggerEnter, which scales their damage
 * by the attack upgrade and may spread it to nearby enemies. damageEnemy lowers life and, on the
 * first lethal hit, scores, spawns an explosion generator and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves an enemy along its actions, fires its shots while it is on screen, takes the player's
/// shots and, once its life is gone, scores and explodes.
/// </summary>
public class EnemyScript : MonoBehaviour
{
	
	public List<IAction> listMvt = new List<IAction>();
	
	public GameObject atlas ;
	
	public bool isInactive = false;
	
	public EnemyInfoScript enemyInfo ;
	
	/// <summary>
	/// Copied from enemyInfo in Awake; the enemy dies when it reaches zero or below.
	/// </summary>
	float life ;
	
	/// <summary>
	/// init waits for an action's first step, so it starts from where the previous action left the
	/// enemy.
	/// </summary>
	int indexMvt = 0 ;
	bool mvtStarted = false ;
	
	/// <summary>
	/// Set on the first lethal hit, so hits arriving before the deferred Destroy give no second
	/// score or explosion.
	/// </summary>
	bool isDead = false ;
	
	void Awake()
	{
		ConfigManager.Instance.fixScale(transform);
		
		if(enemyInfo == null)
			enemyInfo = GetComponent<EnemyInfoScript>();
		
		life = enemyInfo.life;
		
		foreach(Shoot shoot in enemyInfo.listShoot)
		{
			shoot.nextShootTime = shoot.firstTimeShoot;
		}
	}
	
	bool isOnScreen()
	{
		Vector3 p = transform.position;
		return p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}
	
	void FixedUpdate()
	{
		if(GameManagerScript.Instance.pause)
			return;
		
		// A puppet is a part of a boss and moves with it.
		if(enemyInfo.boss != -1)
		{
			if(indexMvt < listMvt.Count)
			{
				IAction action = listMvt[indexMvt];
				
				if(!mvtStarted)
				{
					action.init(new Vector2(transform.position.x, transform.position.y));
					mvtStarted = true;
				}
				
				// Distance for this step: speed per second, scaled by the vertical resolution
				// factor, times the fixed step.
				Vector2 p = action.move(enemyInfo.speed * ConfigManager.Instance.MulScale.y * Time.fixedDeltaTime);
				transform.position = new Vector3(p.x, p.y, transform.position.z);
				
				if(action.isFinished())
				{
					indexMvt++;
					mvtStarted = false;
				}
			}
			else if(enemyInfo.boss == 0 && !isOnScreen())
			{
				// Done moving and out of sight: gone, with no score. A boss stays.
				Destroy(gameObject);
				return;
			}
		}
		
		// Off screen nothing fires and no countdown moves.
		if(!isOnScreen())
			return;
		
		foreach(Shoot shoot in enemyInfo.listShoot)
		{
			if(shoot.nextShootTime <= 0)
			{
				// A shot with waves fires nothing here; it tells updateWave to start nbWave waves.
				if(shoot.waveShoot != null && shoot.waveShoot.nbWave > 0)
				{
					// idShoot counts the waves of the pattern still to start.
					shoot.waveShoot.idShoot = shoot.waveShoot.nbWave;
					shoot.waveShoot.nextWaveTime = 0;
				}
				else
					fire(shoot, 0);
				
				// Adding the rate keeps the overshoot: a countdown at -0.01 with rate 2.5 becomes
				// 2.49.
				shoot.nextShootTime += shoot.shootRate;
			}
			else
				shoot.nextShootTime -= Time.fixedDeltaTime;
			
			if(shoot.waveShoot != null)
				updateWave(shoot);
		}
	}
	
	void updateWave(Shoot shoot)
	{
		TypeWaveShoot wave = shoot.waveShoot;
		
		if(wave.idShoot > 0)
		{
			// A loop, so several waves can start in one step when rateWave is shorter than the
			// step; with rateWave 0 all of them start at once.
			while(wave.idShoot > 0 && wave.nextWaveTime <= 0)
			{
				TypeShoot typeShoot = new TypeShoot();
				typeShoot.angleCur = wave.angleBeg;
				wave.listShoot.Add(typeShoot);
				
				wave.idShoot--;
				wave.nextWaveTime += wave.rateWave;
			}
			wave.nextWaveTime -= Time.fixedDeltaTime;
		}
		
		for(int i = wave.listShoot.Count - 1; i >= 0; --i)
		{
			TypeShoot typeShoot = wave.listShoot[i];
			
			// With angleBeg -20, angleInc 20 and nbShoot 3, a wave fires at -20, 0 and 20 degrees,
			// rateShoot seconds apart.
			while(typeShoot.nbShoot < wave.nbShoot && typeShoot.nextShootTime <= 0)
			{
				fire(shoot, typeShoot.angleCur);
				typeShoot.angleCur += wave.angleInc;
				typeShoot.nbShoot++;
				typeShoot.nextShootTime += wave.rateShoot;
			}
			typeShoot.nextShootTime -= Time.fixedDeltaTime;
			
			if(typeShoot.nbShoot >= wave.nbShoot)
				wave.listShoot.RemoveAt(i);
		}
	}
	
	/// <summary>
	/// One shot, angle degrees from straight down (positive anticlockwise).
	/// </summary>
	void fire(Shoot shoot, float angle)
	{
		// Angle 90 turns the down vector (0,-1,0) into (1,0,0); the laser's sprite gets the same
		// rotation.
		Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
		
		GameObject obj = Instantiate(ConfigManager.Instance.GetPrefab(shoot.laser),
			transform.position + new Vector3(shoot.offset.x * ConfigManager.Instance.MulScale.x, shoot.offset.y * ConfigManager.Instance.MulScale.y, 0),
			rot) as GameObject;
		
		LaserScript laserScript = obj.GetComponent<LaserScript>();
		laserScript.damage = shoot.damageLaser;
		laserScript.speed = shoot.speedLaser * ConfigManager.Instance.MulScale.y;
		laserScript.dir = rot * new Vector3(0, -1, 0);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer != LayerMask.NameToLayer("LaserPlayer"))
			return;
		
		LaserScript laserScript = other.gameObject.GetComponent<LaserScript>();
		if(!laserScript || laserScript.isInactive)
			return;
		
		// Marked before Destroy, which waits for the end of the frame, so another enemy touched by
		// this laser in the same step ignores it.
		laserScript.isInactive = true;
		Destroy(other.gameObject);
		
		float damage = laserScript.damage * GameManagerScript.Instance.listRatioUp.attack[GameManagerScript.Instance.GetLevelUp(UpgradeType.Attack)];
		
		if(laserScript.aoe)
		{
			// distMaxAoe 40 with Mul 2 gives radius 80, compared squared (6400) with the x-y
			// distance from the laser.
			float distMax = laserScript.distMaxAoe * ConfigManager.Instance.Mul;
			
			foreach(GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
			{
				if(enemy == gameObject)
					continue;
				
				Vector2 d = new Vector2(enemy.transform.position.x - other.transform.position.x, enemy.transform.position.y - other.transform.position.y);
				if(d.sqrMagnitude <= distMax * distMax)
				{
					EnemyScript es = enemy.GetComponent<EnemyScript>();
					if(es)
						es.damageEnemy(damage);
				}
			}
		}
		
		damageEnemy(damage);
	}
	
	public void damageEnemy(float damage)
	{
		if(isDead)
			return;
		
		life -= damage;
		
		if(life <= 0)
		{
			isDead = true;
			
			GameManagerScript.Instance.Score += enemyInfo.score;
			ManagerScript.Instance.increaseTotalScore(enemyInfo.score);
			ManagerScript.Instance.killEnemy();
			
			GameObject boom = Instantiate(ConfigManager.Instance.GetPrefab("GeneratorBoom"), transform.position, Quaternion.identity) as GameObject;
			GeneratorBoomScript generatorBoom = boom.GetComponent<GeneratorBoomScript>();
			foreach(Boom b in enemyInfo.listBoom)
			{
				generatorBoom.listBoom.Add(b.clone());
			}
			
			if(enemyInfo.boss == 1)
			{
				GameManagerScript.Instance.bossIsActive = false;
				Destroy(atlas);
			}
			
			Destroy(gameObject);
		}
	}
	
}
