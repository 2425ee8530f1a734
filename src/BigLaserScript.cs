/*
 * Drives a continuous laser beam that hangs under a parent object and damages whatever it touches
 * on the opposing layer. Start decides whose beam it is from the object's layer: a "LaserPlayer"
 * beam is visible and firing at once, while any other beam stays hidden for timeLaunchBigLaser
 * seconds before FixedUpdate switches it to firing. While firing, each physics step advances two
 * looping shader "_dt" values and raycasts straight up or down from the parent. A hit crops the
 * beam and storm to that point, moves the impact sprite there and applies damage on a fixed
 * cadence. Everything holds while the game is paused.
 */
using UnityEngine;

public class BigLaserScript : MonoBehaviour {
	/// <summary>
	/// Seconds between damage ticks on one target, so continuous contact deals damage five times
	/// per second.
	/// </summary>
	private const float rate = 0.2f;
	private const int BIG_SHOOT_ENEMY = 0;
	private const int BIG_SHOOT = 1;
	public float time = -1;
	public float speedEffect=3;
	public float timeEffectStorm=5;
	
	public float damage;
	
	public Vector2 dir;
	public int idShoot;
	
	public GameObject storm, boule, impact;
	
	int state=0;
	
	private float sizeY;
	
	private float nextTimeShoot;
	private GameObject lastGo;
	private bool isPlayerShoot;
	private float dtEffect=0, dtEffectStorm=0;
	private float timeLaunchBigLaser=3;
	private float timeCur;
	
	void Awake() {
		
	}
	
	void Start () {
		// Unscaled beam length for the current resolution tier; the crop in FixedUpdate divides
		// the hit distance by it.
		sizeY=480*ConfigManager.Instance.Mul;
		nextTimeShoot=0;
		timeCur=0;
		dtEffect=0;
		lastGo=null;
		
		isPlayerShoot=(gameObject.layer==LayerMask.NameToLayer("LaserPlayer"));
		state=isPlayerShoot ? BIG_SHOOT : BIG_SHOOT_ENEMY;
		
		switch(state) {
		case BIG_SHOOT_ENEMY:
			storm.renderer.enabled=false;
			impact.renderer.enabled=false;
			renderer.enabled=false;
			break;
			
		case BIG_SHOOT:
			storm.renderer.enabled=true;
			impact.renderer.enabled=true;
			renderer.enabled=true;
			break;
		}
		
		if (! isPlayerShoot) {
			// Only non-player beams rescale their parent by the screen scale, which is why the
			// crop below divides by the parent's localScale.y only for the player.
			ConfigManager.Instance.fixScale(transform.parent.transform);
		}
	}
	
	void FixedUpdate () {
		if(GameManagerScript.Instance.pause)
			return;
		
		switch(state) {
		case BIG_SHOOT_ENEMY:
			timeCur+=Time.fixedDeltaTime;
			if (timeCur > timeLaunchBigLaser) {
				state=BIG_SHOOT;
				timeCur=0;
				
				storm.renderer.enabled=true;
				impact.renderer.enabled=true;
				renderer.enabled=true;
			}
			break;
		case BIG_SHOOT:
			// Loops dtEffect through [0,1): with speedEffect 3 and a 0.02 s step it gains 0.06
			// each step and wraps after about 17 steps.
			dtEffect+= speedEffect * Time.fixedDeltaTime;
			if (dtEffect >= 1F)
				dtEffect--;
			renderer.material.SetFloat("_dt", dtEffect);
			
			// Runs over one timeEffectStorm period and is sent to the shader normalized to 0..1.
			dtEffectStorm+=Time.fixedDeltaTime;
			if (dtEffectStorm > timeEffectStorm)
				dtEffectStorm-=timeEffectStorm;
			storm.renderer.material.SetFloat("_dt", dtEffectStorm / timeEffectStorm);
			
			Ray ray;
			RaycastHit hit;
			int maskLayer;
			if (isPlayerShoot) {
				ray=new Ray(transform.parent.position, Vector3.up);
				maskLayer=1 << LayerMask.NameToLayer("Enemy");
			} else {
				ray=new Ray(transform.parent.position, -Vector3.up);
				maskLayer=1 << LayerMask.NameToLayer("Player");
			}
			// The ray reaches at most Screen.height units and sees only colliders on the target
			// layer.
			if(Physics.Raycast(ray, out hit, Screen.height, maskLayer)) {
				float t=0;
				if (isPlayerShoot) {
					// t is the fraction of the beam cut off past the hit: with sizeY 960, both
					// scales 1 and a hit 240 above boule, t = 1 - 240/960 = 0.75.
					t=1 - Mathf.Abs(hit.point.y-boule.transform.position.y) / (sizeY * ConfigManager.Instance.Scale.y * transform.parent.localScale.y);
				} else {
					t=1 - Mathf.Abs(hit.point.y-boule.transform.position.y) / (sizeY * ConfigManager.Instance.Scale.y);
				}
				renderer.material.SetFloat("_crop", t);
				storm.renderer.material.SetFloat("_crop", t);
				
				Vector3 pos = new Vector3(transform.position.x, hit.point.y, impact.transform.position.z);
				impact.transform.position=pos;
				
				// A new target resets the timer, so it takes damage on this very step.
				if (lastGo != hit.collider.gameObject) {
					lastGo=hit.collider.gameObject;
					nextTimeShoot=0;
				}
				
				// Subtracting the step and later adding rate, rather than resetting, keeps ticks
				// evenly spaced even when a step overshoots zero.
				nextTimeShoot-=Time.fixedDeltaTime;
				if (nextTimeShoot <= 0) {
					if (isPlayerShoot) {
						EnemyScript enemyScript=lastGo.GetComponent<EnemyScript>();
						enemyScript.damageEnemy(damage);
					} else {
						// A ship is hurt only when invincibleTime is not positive, and its active
						// shield absorbs the hit; a collider without ShipScript is handled as the
						// shield itself, and its ship's shield state decides.
						ShipScript shipScript=lastGo.GetComponent<ShipScript>();
						if (shipScript != null) {
							if (shipScript.invincibleTime <= 0) {
								if (shipScript.shieldIsActive) {
									ShieldScript shieldScript=shipScript.shield.GetComponent<ShieldScript>();
									shieldScript.damage(damage, transform.position, new Vector2(0,-1));
								} else {
									shipScript.damagePlayer(damage);
								}
							}
						} else {
							ShieldScript shieldScript=lastGo.GetComponent<ShieldScript>();
							if (shieldScript.shipScript.shieldIsActive) {
								shieldScript.damage(damage, transform.position, new Vector2(0,-1));
							} else {
								shieldScript.shipScript.damagePlayer(damage);
							}
						}
					}
					nextTimeShoot+=rate;
				}
			} else {
				// With nothing hit the beam is uncropped and the impact sprite is parked at twice
				// the screen height in local space.
				renderer.material.SetFloat("_crop", 0);
				storm.renderer.material.SetFloat("_crop", 0);
				Vector3 pos = new Vector3(0, Screen.height * 2, impact.transform.localPosition.z);
				impact.transform.localPosition=pos;
			}
			break;
		}
	}
}
