/*
 * Runs the player's shield. activeShield sets its life from the ship's base shield life times the
 * upgrade ratio, and enemies or enemy lasers hitting its trigger drain it. The HUD gauge and
 * shader properties show where a hit landed, a short hit flash and the remaining energy.
 * FixedUpdate fades the flash over maxTime and fades the shield in; once life is gone and the HUD
 * reads 0, the shield fades out. At that point it clears the ship's shieldIsActive flag,
 * deactivates its first child and disables itself.
 */
using UnityEngine;

public class ShieldScript : MonoBehaviour {
	[HideInInspector]
	public ShipScript		shipScript;

	public GameObject		Shield;

	public float			life;

	public GameObject		prefabShipInfo;
	private ShipInfoScript	shipInfo;
	
	private float			lifeMax;
	
	private HudScript		hs;
	
	/// <summary>
	/// Seconds since the last hit, up to maxTime; time/maxTime drives m_CollisionAlpha from 0 to 1.
	/// </summary>
	private float			time;
	public float			maxTime = 0.5f;
	
	/// <summary>
	/// Current "_MinAlpha", eased toward newAlpha: 0.5 while active and 0 once spent.
	/// </summary>
	private float			alpha;
	private float			newAlpha;
	
	/// <summary>
	/// The HUD may not exist yet, so activeShield searches again if none was found here.
	/// </summary>
	void Awake() {
		GameObject	hudMainObject	= GameObject.FindGameObjectWithTag("HUD");
		
		if(hudMainObject)
			hs	= hudMainObject.GetComponent<HudScript>();
	}
	
	// Use this for initialization
	public void activeShield () {
		shipInfo	= prefabShipInfo.GetComponent<ShipInfoScript>();
		
		// Base shield life times the upgrade ratio for the shield's upgrade level.
		lifeMax		= shipInfo.lifeShield * GameManagerScript.Instance.listRatioUp.shield[GameManagerScript.Instance.GetLevelUp(UpgradeType.Shield)];
		life		= lifeMax;
		
		// Starts invisible and rises toward 0.5 at 50 per second.
		alpha = 0;
		newAlpha = 0.5f;
		
		if(!hs) {
			GameObject	hudMainObject	= GameObject.FindGameObjectWithTag("HUD");
			
			if(hudMainObject)
				hs	= hudMainObject.GetComponent<HudScript>();
			
			if(hs)
				hs.setEnergyShield(1);
		}
		
		this.enabled = true;
		
		// Starting at maxTime means no hit flash is pending.
		time = maxTime;
		
		Shield.renderer.material.SetFloat("_MinAlpha", 0.0f);
		Shield.renderer.material.SetFloat("m_CollisionAlpha", 0.0f);
	}
	
	/// <summary>
	/// Refills to full at the current upgrade level; it needs activeShield first for shipInfo and
	/// hs.
	/// </summary>
	public void reset() {
		lifeMax	= shipInfo.lifeShield * GameManagerScript.Instance.listRatioUp.shield[GameManagerScript.Instance.GetLevelUp(UpgradeType.Shield)];
		life		= lifeMax;
		hs.setEnergyShield(1);
	}
	
	/// <summary>
	/// Life is clamped at 0; the gauge shows life/lifeMax, for example 30 of 120 gives 0.25.
	/// </summary>
	public void damage(float damage, Vector3 pl, Vector2 dirl) {
		SoundManager.Instance.vibrate();
		life -= damage;
		if(life < 0)
			life = 0;
		hs.setEnergyShield(life / lifeMax);
		// The ray starts 0.1 back along the hit direction so it begins outside the collider, and
		// reaches up to 20*Mul.
		Vector3 p = pl;
		p.x -= dirl.x * 0.1f;
		p.y -= dirl.y * 0.1f;
		
		Ray	ray = new Ray(p, dirl);
		RaycastHit	hit;
		if(collider.Raycast(ray, out hit, 20 * ConfigManager.Instance.Mul)) {
			// Maps the hit to 0–1 across the collider bounds, then flips it; a centre hit gives
			// (0.5, 0.5).
			Vector2 v2= new Vector2(hit.point.x - transform.position.x, hit.point.y - transform.position.y);
			v2.x		+= collider.bounds.size.x/2.0f;
			v2.y		+= collider.bounds.size.y/2.0f;
			v2.x		/= collider.bounds.size.x;
			v2.y		/= collider.bounds.size.y;
			
			v2.x		= 1-v2.x;
			v2.y		= 1-v2.y;
			
			Shield.renderer.material.SetVector("_Collision", new Vector4(v2.x, v2.y));
			time = 0;
		}
	}
	
	/// <summary>
	/// A tagged enemy with EnemyScript is killed and deals its collision damage to the shield,
	/// while one without it deals 10000 to the player directly; enemy lasers damage along their
	/// direction and are destroyed.
	/// </summary>
	public void OnTriggerEnter(Collider other) {
		if(!this.enabled)
			return;
		
		if(other.gameObject.tag == "Enemy") {
			EnemyScript enemy = other.gameObject.GetComponent<EnemyScript>();
			if(enemy != null) {
				enemy.damageEnemy(10000);
				Shield.renderer.material.SetFloat("m_CollisionAlpha", time / maxTime);
				damage(enemy.enemyInfo.damageCollision * GameManagerScript.Instance.getRatio().ratioDamageEnemy, other.transform.position, new Vector2(1, 0));
			} else {
				shipScript.damagePlayer(10000.0f);
			}
		} else if(other.gameObject.layer == LayerMask.NameToLayer("LaserEnemy")) {
			Shield.renderer.material.SetFloat("m_CollisionAlpha", time / maxTime);
			LaserScript	lp = other.gameObject.GetComponent<LaserScript>();
			damage(lp.damage * GameManagerScript.Instance.getRatio().ratioDamageEnemy, other.transform.position, lp.dir);
			Destroy(other.gameObject);
		}
	}
	
	public void FixedUpdate() {
		if(time < maxTime) {
			time += Time.fixedDeltaTime;
			
			Shield.renderer.material.SetFloat("m_CollisionAlpha", time / maxTime);
		}
		
		// "_Gradient" rises as the HUD's shield percentage drains.
		Shield.renderer.material.SetFloat("_Gradient", 1-hs.percentLifeShield);
		
		// At empty shield (spent, its gauge drained; a new shield's gauge may still read 0) the
		// fade-out target is 0; once alpha drops below it, the shield turns itself off.
		if(life <= 0 && hs.percentLifeShield == 0)
			newAlpha = 0;
		
		if(alpha != newAlpha) {
			if(alpha < newAlpha) {
				alpha += Time.fixedDeltaTime * 50;
				if(alpha > newAlpha)
					alpha = newAlpha;
				Shield.renderer.material.SetFloat("_MinAlpha", alpha);
			} else {
				alpha -= Time.fixedDeltaTime * 50;
				// The fade-out has finished, so the shield switches itself off.
				if(alpha < newAlpha) {
					shipScript.shieldIsActive = false;
					transform.GetChild(0).gameObject.SetActiveRecursively(false);
					enabled = false;
					
					alpha = newAlpha;
				}
				Shield.renderer.material.SetFloat("_MinAlpha", alpha);
			}
		}
	}
}
