using UnityEngine;
using System;

public class ShipScript : MonoBehaviour {
	public enum ShipState {
		Game,
		Intro,
		Extro
	};

	private const int NB_MAX_SHOOT = 6;

	private const float TIME_RED = 0.1f;
	
	public GameObject explosion;	//effect ship when destroyed
	public GameObject prefabShipInfo;	//reference to ShipInfo prefab
	public GameObject [] mini = new GameObject[2];	//references to mini ship prefab
	public GameObject shield;	//reference prefab of shield
	public GameObject trail;	//reference to the trail material
	
	private int nbMini = 0;
	private float [] nextShootTime = new float[NB_MAX_SHOOT];	//time left next shooting

	public AudioClip sndBonus;
	public AudioClip sndStar;

	public GameObject bigLaser;	//reference to the big laser beam
	
	private ShipInfoScript shipInfo;	//info from ShipInfo prefab
	private float life;	//current life
	private float lifeMax;	//maximum life
	private Vector2 lastTouch = new Vector2 (-1, -1);	//last touch position (screen space) to detect if user move the pad or not
	
	private Vector2 move = new Vector2 (0, 0);	//displacement vector
	
	private tk2dAnimatedSprite anim;	//animator component
	private ShipState state; //current state
	public float invincibleTime;	//time before the ship can take damage again
	public bool noShoot = false;	//if true ship doesnt shoot

	private float timeRedCur = 0;	//time before the anim turn to its default color
	
	private bool changeBigLaser = false;	//used when the player gets a new level of big laser
	
	public bool shieldIsActive = false;	//shield exists or not
	
	private float dtTrail = 0;	//time offset to calc the current position of the scrolling 
	public float speedTrail;	//speed of the trail0
	
	private HudScript hs;	//reference to the script of the heads up display

	void Awake () {
		//fix scale for the 1080p
		ConfigManager.Instance.fixScale (transform);
		//deactivate shield and big laser
		shield.SetActiveRecursively (false);
		bigLaser.SetActiveRecursively (false);
		//deactivate mini ship
		mini [0].SetActiveRecursively (false);
		mini [1].SetActiveRecursively (false);
		
		nbMini = 0;
		state = ShipState.Intro;
		invincibleTime = 3f;
		timeRedCur = 0;
		changeBigLaser = false;
	}

	public void setState (ShipState s) {
		state = s;
		if (state == ShipState.Intro || state == ShipState.Extro) {
			noShoot = true;
		} else {
			noShoot = false;
		}
	}

	// Use this for initialization
	void Start () {
		anim = GetComponent<tk2dAnimatedSprite> ();
		shipInfo = prefabShipInfo.GetComponent<ShipInfoScript> ();
		
		lifeMax = shipInfo.life * GameManagerScript.Instance.listRatioUp.life [GameManagerScript.Instance.GetLevelUp (UpgradeType.Life)];
		life = lifeMax;

		GameObject hud = GameObject.FindGameObjectWithTag ("HUD");
		hs = hud.GetComponent<HudScript> ();
	}
	
	// Update is called once per frame
	void FixedUpdate () {

		if (GameManagerScript.Instance.pause) {
			return;
		}
		
		//Animation red when hit
		if(anim.color == Color.red){
			timeRedCur += Time.fixedDeltaTime;
			if(timeRedCur > TIME_RED){
				anim.color = Color.white;
				timeRedCur = 0;
			}
		}
		
		//Anim for invisibility power up
		if (invincibleTime > 0f) {
			invincibleTime -= Time.fixedDeltaTime;
			// Blink period is 0.4 s: the sprite and trail are hidden while the tenths digit modulo
			// 4 is 2 or 3, e.g. 2.75 s left gives 27 % 4 = 3, hidden.
			int blink = Mathf.FloorToInt (invincibleTime * 10f) % 4;
			// The renderer checks make each branch toggle visibility only on a phase change, not
			// every step.
			if (blink >= 2 && renderer.enabled) {
				renderer.enabled = false;
				trail.renderer.enabled = false;
			} else if (blink < 2 && !renderer.enabled) {
				renderer.enabled = true;
				trail.renderer.enabled = true;
			}
		}
		
		trail.renderer.material.SetFloat("_dt", Time.fixedTime * speedTrail);
		
		switch (state) {
		case ShipState.Game:
			GameUpdate ();
			break;
		case ShipState.Intro:
			IntroUpdate ();
			break;
		case ShipState.Extro:
			ExtroUpdate ();
			break;
		}
	}
	
	//animation when ship going to exit the view
	void ExtroUpdate() {
		// Exact float compare works because the horizontal branch below clamps x to exactly
		// Screen.width / 2 once it is reached or passed.
		if (transform.position.x == Screen.width / 2) {
			transform.Translate (new Vector3 (0, shipInfo.speed * Time.fixedDeltaTime * ConfigManager.Instance.MulScale.y));
			// The end score is requested on every step while the ship is above the top edge, not
			// just once.
			if(transform.position.y > Screen.height + 50 * ConfigManager.Instance.Mul){
				GameManagerScript.Instance.showEndScore(true);
			}
		} else {
			// Only the horizontal gap is used, so the ship first slides sideways to the centre,
			// then climbs off the top.
			Vector3 newOrientation = new Vector3 (Screen.width / 2 - transform.position.x, 0);
			newOrientation.Normalize ();
			
			transform.Translate (shipInfo.speed * Time.fixedDeltaTime * ConfigManager.Instance.MulScale.x * newOrientation);
			
			// Clamp when the step overshoots the centre; without it the ship would oscillate
			// around the centre and never start climbing.
			if(newOrientation.x > 0){
				if(transform.position.x > Screen.width / 2){
					transform.position = new Vector3(Screen.width/2, transform.position.y, transform.position.z);
				}
			} else if (newOrientation.x < 0){
				if(transform.position.x < Screen.width / 2){
					transform.position = new Vector3(Screen.width / 2, transform.position.y, transform.position.z);
				}
			}
		}

		
	}
	
	//animation when ship go to the view
	void IntroUpdate() {		
		transform.Translate (new Vector3 (0, shipInfo.speed * Time.fixedDeltaTime * ConfigManager.Instance.MulScale.y));
		// The check scales by MulScale.y but the clamp uses Mul; the ship snaps to its play height
		// and switches to Game in the same step.
		if(transform.position.y > 50 * ConfigManager.Instance.MulScale.y){
			transform.position = new Vector3(transform.position.x, 50 * ConfigManager.Instance.Mul, transform.position.z);
			state = ShipState.Game;
		}
	}
	
	void GameUpdate() {
		Vector3 touchPosition = transform.position;
		
		bool isInput = false;

		if (Input.GetMouseButton (0)) {
			touchPosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			isInput = true;
		}
		
		//Move : pad input
		Vector3 newPos = transform.position;
		// move is a pending displacement still to travel; each step consumes at most speed * dt of
		// it, scaled per axis.
		if(move.x != 0 || move.y != 0) {
			Vector2 newMove = new Vector2( move.normalized.x * ConfigManager.Instance.MulScale.x, move.normalized.y * ConfigManager.Instance.MulScale.y) * shipInfo.speed * Time.fixedDeltaTime;
			
			//the pad is never equals to zero, residu is to manage the last step moving
			//remove residu from pad
			if(newMove.sqrMagnitude > move.sqrMagnitude) {
				newMove = move;
				move = Vector2.zero;
			} else {
				move -= newMove;
			}
			
			newPos += new Vector3 (newMove.x, newMove.y, 0);
			
			//remove residu from the amount of movement the ship takes during limitation
			//bounds (restrict ship movement on a rectangle)
			//get the width of the ship and height of the ship using collider
			//left bounds
			if (newPos.x - collider.bounds.size.x / 2f < 0f) {
				newPos.x = collider.bounds.size.x / 2f;
			}
			//right bounds
			if (newPos.x + collider.bounds.size.x / 2f > Screen.width) {
				newPos.x = Screen.width - collider.bounds.size.x / 2f;
			}
			//left bottom bounds
			if (newPos.y - collider.bounds.size.y / 2f < 0f) {
				newPos.y = collider.bounds.size.y / 2f;
			}
			//top bounds
			if (newPos.y + collider.bounds.size.y / 2f > Screen.height - 10 * Screen.height / 100) {
				newPos.y = Screen.height - 10 * Screen.height / 100 - collider.bounds.size.y / 2f;
			}
			
			//update position
			transform.position = newPos;
		}
		
	
		//input action
		if (isInput) {
			if (!GameManagerScript.Instance.moveType) {
				// (-1, -1) marks "no previous touch"; it is reset whenever the button is released,
				// so a new press never produces a jump.
				if (lastTouch.x == -1 && lastTouch.y == -1) {
					lastTouch = touchPosition;
				} else {
					// Relative mode: the drag delta is only added once it leaves the neutral zone,
					// so small jitters do not move the ship.
					if (Mathf.Abs (touchPosition.x - lastTouch.x) > shipInfo.zoneTouchNeutral.x * ConfigManager.Instance.MulScale.x || Mathf.Abs (touchPosition.y - lastTouch.y) > shipInfo.zoneTouchNeutral.y * ConfigManager.Instance.MulScale.y) {
						move += new Vector2(touchPosition.x, touchPosition.y) - lastTouch;
						lastTouch = touchPosition;
					}
				}
				// Touching the ship itself nudges it upward by one step's worth of movement.
				if(Mathf.Abs(touchPosition.x - transform.position.x) < collider.bounds.size.x/2f){
					if(Mathf.Abs(touchPosition.y - transform.position.y) < collider.bounds.size.y/2f){
						move.y += shipInfo.speed * Time.fixedDeltaTime;
					}
				}

			} else {

				// Absolute mode: presses inside the pause or bomb button rectangles are ignored so
				// tapping them does not pull the ship.
				if(touchPosition.x >= hs.btnPause.gameObject.transform.position.x - hs.btnPause.gameObject.collider.bounds.size.x / 2.0f
				   && touchPosition.y >= hs.btnPause.gameObject.transform.position.y - hs.btnPause.gameObject.collider.bounds.size.y / 2.0f
				   && touchPosition.x <= hs.btnPause.gameObject.transform.position.x + hs.btnPause.gameObject.collider.bounds.size.x / 2.0f
				   && touchPosition.y <= hs.btnPause.gameObject.transform.position.y + hs.btnPause.gameObject.collider.bounds.size.y / 2.0f
				   ||
				   	touchPosition.x >= hs.bomb.gameObject.transform.position.x - hs.bomb.gameObject.collider.bounds.size.x / 2.0f
				   && touchPosition.y >= hs.bomb.gameObject.transform.position.y - hs.bomb.gameObject.collider.bounds.size.y / 2.0f
				   && touchPosition.x <= hs.bomb.gameObject.transform.position.x + hs.bomb.gameObject.collider.bounds.size.x / 2.0f
				   && touchPosition.y <= hs.bomb.gameObject.transform.position.y + hs.bomb.gameObject.collider.bounds.size.y / 2.0f
				   ){ //we press pause or bomb
				} else {
					if (Mathf.Abs (touchPosition.x - transform.position.x) > shipInfo.zoneTouchNeutral.x * ConfigManager.Instance.MulScale.x) {
						// move is overwritten, not added, so the ship heads to the latest pointer
						// position each step.
						move.x = touchPosition.x - transform.position.x;
					}
					// The target is shifted down by offsetVertical so the ship sits above the
					// finger rather than under it.
					touchPosition.y -= shipInfo.offsetVertical * ConfigManager.Instance.MulScale.y;
					if (Mathf.Abs (touchPosition.y - transform.position.y) > shipInfo.zoneTouchNeutral.y * ConfigManager.Instance.MulScale.y) {
						move.y = touchPosition.y - transform.position.y;
					}
				}
			}
		} else {
			lastTouch = new Vector2(-1, -1);
		}
		
		//Shooting
		for (int i = 0; i < 6 && !noShoot; ++i) {
			if (i >= 4 + nbMini) { //trying to shoot with a mini-ship which isn't picked up
				break;
			}
			// A level of -1 means the weapon is not held; pickups of another weapon set competing
			// slots to -1.
			if (GameManagerScript.Instance.listLevelShoot [i] >= 0) {
				// Adding rate instead of resetting keeps leftover negative time, so the average
				// fire rate holds even when a step overshoots.
				if (nextShootTime [i] <= 0) {
					bool bigLaserActive = false;
					TypeShootShip type = null;
					//choose type of missiles
					if (i < 4) { //ship type of missiles
						switch (i) {
						case (int)BonusScript.BonusType.Arc:
							type = shipInfo.listArcShoot [GameManagerScript.Instance.listLevelShoot [i]];
							break;
						case (int)BonusScript.BonusType.Fire:
							type = shipInfo.listFireShoot [GameManagerScript.Instance.listLevelShoot [i]];
							break;
						case (int)BonusScript.BonusType.Missile:
							type = shipInfo.listMissileShoot [GameManagerScript.Instance.listLevelShoot [i]];
							break;
						case (int)BonusScript.BonusType.BigLaser:
							type = shipInfo.listBigLaserShoot [GameManagerScript.Instance.listLevelShoot [i]];
							bigLaserActive = true;	
							break;
						}
					} else { //mini ship type of missiles
						type = shipInfo.listMiniShoot [i - 4];
					}
					//shoot
					foreach (ShootShip ss in type.listShoot) { //for each shoot in the current type
						// The big laser is a persistent beam: it is activated once and only
						// refreshed when changeBigLaser is set, never instantiated per shot.
						if (bigLaserActive) { //if it s the big laser beam
							if (!bigLaser.active) { //if it's not active yet
								bigLaser.SetActiveRecursively (true);//activate it
								BigLaserScript bigLaserScript = bigLaser.GetComponentInChildren<BigLaserScript> ();
								bigLaserScript.damage = type.damage;
								bigLaser.transform.localScale = new Vector3 (ss.scale, ss.scale, 1);
							} else {
								// changeBigLaser is not cleared here, so once set the beam values
								// are rewritten on every firing.
								if (changeBigLaser) { //update the big laser values from shipInfo
									BigLaserScript bigLaserScript = bigLaser.GetComponentInChildren<BigLaserScript> ();
									bigLaserScript.damage = type.damage;
									bigLaser.transform.localScale = new Vector3 (ss.scale, ss.scale, 1);
								}
							}

						} else {
							Quaternion rot = Quaternion.AngleAxis (ss.angle, Vector3.forward);
							GameObject obj;
							if (i < 4) {
								obj = Instantiate(ConfigManager.Instance.GetPrefab(type.laser), transform.position + new Vector3 (ss.offset.x * ConfigManager.Instance.MulScale.x, ss.offset.y * ConfigManager.Instance.MulScale.y, 0), rot) as GameObject;
							} else {
								obj = Instantiate(ConfigManager.Instance.GetPrefab(type.laser), mini [i - 4].transform.position + new Vector3 (ss.offset.x * ConfigManager.Instance.MulScale.x, ss.offset.y * ConfigManager.Instance.MulScale.y, 0), rot) as GameObject;
							}
							LaserScript laserScript = obj.GetComponent<LaserScript> ();
							laserScript.damage = type.damage;
							laserScript.speed = type.speed * ConfigManager.Instance.MulScale.y;
							// Direction is Vector3.up rotated by the shot angle about the z axis,
							// matching the spawn rotation.
							laserScript.dir = rot * Vector3.up;
							laserScript.aoe = type.aoe;
							laserScript.distMaxAoe = type.distMaxAoe;
							obj.transform.localScale *= ss.scale;
						}
					}
					nextShootTime [i] += type.rate;
				} else {
					nextShootTime [i] -= Time.fixedDeltaTime;
				}
			}
		}
	}
	
	//manage damage on the ship and update the hud
	public void damagePlayer(float damage) {
		// A ship already dead this frame (two hits in one step) loses no second life.
		if (life <= 0)
			return;
		SoundManager.Instance.vibrate ();

		// Incoming damage is scaled by the defense ratio for the Defense upgrade level; life is
		// clamped at 0 before the HUD update so the bar never goes negative.
		life -= damage * GameManagerScript.Instance.listRatioUp.defense [GameManagerScript.Instance.GetLevelUp (UpgradeType.Defense)];
		
		if (life < 0)
			life = 0;
		
		hs.setEnergy (life / lifeMax);
		
		//anim color red 
		anim.color = new Color (1, 0, 0, 1);
		
		// loseLife runs after Destroy is requested; Destroy takes effect at the end of the frame,
		// so this call still runs on the live object.
		if (life <= 0) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			//destroy
			Destroy (gameObject);
			GameManagerScript.Instance.loseLife();
		}
	}
	
	
	void OnTriggerEnter(Collider other) {
			Debug.Log ("Ship TriggerEnter :" + other.name);
			// While the shield is up every non-bonus contact is handed to the shield and the ship
			// takes no damage.
			if (shieldIsActive && other.gameObject.tag != "Bonus") {//player got the shield powerup
					ShieldScript shieldScript = shield.GetComponent<ShieldScript> ();
					shieldScript.OnTriggerEnter (other);
					return;
			}
			if (other.gameObject.tag == "Enemy" || other.gameObject.tag == "ColliderBoss") {//collide with an enemy
					EnemyScript enemyScript = other.gameObject.GetComponent<EnemyScript> ();
					if (enemyScript != null) {
							// isInactive prevents the same enemy from hurting the ship twice when
							// several trigger events arrive before it is removed.
							if (enemyScript.isInactive)
									return;
							enemyScript.isInactive = true;
							// Ramming always kills the enemy, even during invincibility; only the
							// player's damage is skipped.
							enemyScript.damageEnemy (10000f);
							if (invincibleTime <= 0f) {
									damagePlayer (enemyScript.enemyInfo.damageCollision * GameManagerScript.Instance.getRatio ().ratioDamageEnemy);
							}
					} else {
							// Colliders tagged as enemies without an EnemyScript are treated as
							// lethal.
							damagePlayer (10000f);
					}
			} else if (other.gameObject.layer == LayerMask.NameToLayer ("LaserEnemy")) { //collide with a laser
					LaserScript laserScript = other.gameObject.GetComponent<LaserScript> ();
					if (!laserScript)
							return;
					if (laserScript.isInactive)
							return;
					laserScript.isInactive = true;
					if (invincibleTime <= 0f) {
							damagePlayer (laserScript.damage * GameManagerScript.Instance.getRatio ().ratioDamageEnemy);
					}
					Destroy (other.gameObject);
			} else if (other.gameObject.layer == LayerMask.NameToLayer ("Bonus")) { //collide with a bonus
					BonusScript bonusScript = other.gameObject.GetComponent<BonusScript> ();
					if (bonusScript.inactive) //security: bonus already picked up
							return;
					bonusScript.inactive = true;
					// The bonus type's integer value is used as the listLevelShoot index, so the
					// first BonusType values must stay in weapon slot order.
					int indexShoot = (int)bonusScript.type;
					switch (bonusScript.type) {
					case BonusScript.BonusType.Missile:
							if (GameManagerScript.Instance.listLevelShoot [indexShoot] + 1 < GameManagerScript.Instance.GetLevelUp (UpgradeType.Power_Missile)) {
									GameManagerScript.Instance.listLevelShoot [indexShoot]++;
									if (GameManagerScript.Instance.listLevelShoot [indexShoot] >= shipInfo.listMissileShoot.Count) {
											GameManagerScript.Instance.listLevelShoot [indexShoot] = shipInfo.listMissileShoot.Count - 1;
									}
									bigLaser.SetActiveRecursively (false);
									hs.setHudShoot (bonusScript.type, GameManagerScript.Instance.listLevelShoot [indexShoot]);
							}
							SoundManager.Instance.playSound (SoundType.Bonus);
							break;
					case BonusScript.BonusType.Arc:
							if (GameManagerScript.Instance.listLevelShoot [indexShoot] + 1 < GameManagerScript.Instance.GetLevelUp (UpgradeType.Power_Arc)) {
									GameManagerScript.Instance.listLevelShoot [indexShoot]++;
									if (GameManagerScript.Instance.listLevelShoot [indexShoot] >= shipInfo.listArcShoot.Count) {
											GameManagerScript.Instance.listLevelShoot [indexShoot] = shipInfo.listArcShoot.Count - 1;
									}
									// Arc, Fire and BigLaser are mutually exclusive: taking one
									// disables the other two; Missile stacks with any of them.
									GameManagerScript.Instance.listLevelShoot [(int)BonusScript.BonusType.Fire] = -1;
									GameManagerScript.Instance.listLevelShoot [(int)BonusScript.BonusType.BigLaser] = -1;
									bigLaser.SetActiveRecursively (false);
									hs.setHudShoot (bonusScript.type, GameManagerScript.Instance.listLevelShoot [indexShoot]);
							}
							SoundManager.Instance.playSound (SoundType.Bonus);
							break;
					case BonusScript.BonusType.Fire:
							// Fire allows one level more than the other weapons because of the
							// extra + 1 on the upgrade limit.
							if (GameManagerScript.Instance.listLevelShoot [indexShoot] + 1 < GameManagerScript.Instance.GetLevelUp (UpgradeType.Power_Fire) + 1) {
									GameManagerScript.Instance.listLevelShoot [indexShoot]++;
									if (GameManagerScript.Instance.listLevelShoot [indexShoot] >= shipInfo.listFireShoot.Count) {
											GameManagerScript.Instance.listLevelShoot [indexShoot] = shipInfo.listFireShoot.Count - 1;
									}
									GameManagerScript.Instance.listLevelShoot [(int)BonusScript.BonusType.Arc] = -1;
									GameManagerScript.Instance.listLevelShoot [(int)BonusScript.BonusType.BigLaser] = -1;
									bigLaser.SetActiveRecursively (false);
									hs.setHudShoot (bonusScript.type, GameManagerScript.Instance.listLevelShoot [indexShoot]);
							}
							SoundManager.Instance.playSound (SoundType.Bonus);
							break;
					case BonusScript.BonusType.BigLaser:
							if (GameManagerScript.Instance.listLevelShoot [indexShoot] + 1 < GameManagerScript.Instance.GetLevelUp (UpgradeType.Power_BigLaser)) {
									GameManagerScript.Instance.listLevelShoot [indexShoot]++;
									if (GameManagerScript.Instance.listLevelShoot [indexShoot] >= shipInfo.listBigLaserShoot.Count) {
											GameManagerScript.Instance.listLevelShoot [indexShoot] = shipInfo.listBigLaserShoot.Count - 1;
									}
									GameManagerScript.Instance.listLevelShoot [(int)BonusScript.BonusType.Arc] = -1;
									GameManagerScript.Instance.listLevelShoot [(int)BonusScript.BonusType.Fire] = -1;
									changeBigLaser = true;
									hs.setHudShoot (bonusScript.type, GameManagerScript.Instance.listLevelShoot [indexShoot]);
							}
							SoundManager.Instance.playSound (SoundType.Bonus);
							break;
					case BonusScript.BonusType.Shield:
							if (shieldIsActive) {
									ShieldScript shieldScript = shield.GetComponent<ShieldScript> ();
									shieldScript.reset ();

							} else {
									shield.SetActiveRecursively (true);
									ShieldScript shieldScript = shield.GetComponent<ShieldScript> ();
									shieldScript.shipScript = this;
									shieldScript.activeShield ();
									hs.setEnergyShield (1);
									shieldIsActive = true;
							}
							SoundManager.Instance.playSound (SoundType.Bonus);
							break;
					case BonusScript.BonusType.Star:
							GameManagerScript.Instance.nbStar += GameManagerScript.Instance.getRatio ().ratioStar;
							SoundManager.Instance.playSound (SoundType.Star);
							ManagerScript.Instance.increaseTotalStars (GameManagerScript.Instance.getRatio ().ratioStar);
							break;
					case BonusScript.BonusType.Health:
							// Health restores a fraction of lifeMax given by ratioLifeBonus,
							// capped at lifeMax.
							life += (lifeMax * GameManagerScript.Instance.getRatio ().ratioLifeBonus);
							if (life > lifeMax)
									life = lifeMax;
							hs.setEnergy (life / lifeMax);
							SoundManager.Instance.playSound (SoundType.Bonus);
							break;
					case BonusScript.BonusType.Mini:
							nbMini++;
							// At most two mini ships; a third pickup only plays the sound. The new
							// mini's slot (4 or 5) starts at level 0.
							if (nbMini > 2) {
									nbMini = 2;
							} else {
									GameManagerScript.Instance.listLevelShoot [4 + nbMini - 1] = 0;
									mini [nbMini - 1].SetActiveRecursively (true);
							}
							SoundManager.Instance.playSound (SoundType.Bonus);
							break;
					}
					Destroy (other.gameObject);
			}
	}
}
