/*
 * Moves a bonus pickup in a straight line at speed along its normalized dir on each physics step,
 * and destroys it once its collider lies fully past the bottom, right or left screen edge; the top
 * edge is not checked.
 */
using UnityEngine;

public class BonusScript : MonoBehaviour {	
	public float speed;
	public Vector2 dir;
	public BonusType type;
	
	public enum BonusType {
		Fire,
		Arc,
		Missile,
		BigLaser,
		Shield,
		Star,
		Health,
		Mini
	}
	
	public bool inactive=false;
	
	void Awake () {
		ConfigManager.Instance.fixScale(transform);
	}
	
	void Start () {
		dir.Normalize();
	}
	
	void FixedUpdate () {
		if(GameManagerScript.Instance.pause)
			return;
		
		transform.position+=new Vector3(dir.x, dir.y, 0)*speed*Time.fixedDeltaTime;
		
		if (transform.position.y + (collider.bounds.size.y/2) <= 0)
			Destroy(gameObject);
		else if (transform.position.x - (collider.bounds.size.x/2) >= Screen.width)
			Destroy(gameObject);
		else if (transform.position.x + (collider.bounds.size.x/2) <= 0)
			Destroy(gameObject);
	}
}
