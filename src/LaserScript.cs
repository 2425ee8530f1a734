/*
 * Moves a projectile in a straight line at a fixed speed, freezing while the game is paused, and
 * destroys it once it has fully left the screen.
 */
using UnityEngine;

public class LaserScript : MonoBehaviour {

    public float speed;
    public float damage;

    public Vector2 dir;

    public bool aoe         = false;
    public float distMaxAoe = 0.0f;

	public bool isInactive = false;
	
	void Awake () {

		ConfigManager.Instance.fixScale(transform);
	}
	
	void Start () {
        // Movement relies on a unit direction, so speed is in units per second whatever dir's
        // original length.
        dir.Normalize();
	}

    void FixedUpdate()
    {

        if(GameManagerScript.Instance.pause)
            return;


        transform.position += new Vector3(dir.x, dir.y, 0)*(speed*Time.fixedDeltaTime);


        // The projectile is destroyed only once its collider is entirely past a screen edge, with
        // positions compared against Screen.width and Screen.height as pixels.
        if(transform.position.y - collider.bounds.size.y/2 >= Screen.height)
        {
            Destroy(gameObject);
        }
        else if(transform.position.y + collider.bounds.size.y/2 <= 0)
        {
            Destroy(gameObject);
        }
        else if(transform.position.x - collider.bounds.size.x/2 >= Screen.width)
        {
            Destroy(gameObject);
        }
        else if(transform.position.x + collider.bounds.size.x/2 <= 0)
        {
            Destroy(gameObject);
        }
    }

}
