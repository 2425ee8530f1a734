using UnityEngine;

public class TestScript : MonoBehaviour {
	private float time = 0f;
	public float maxTime = 0.5f;	//time animation

	// Use this for initialization
	void Start () {
		// Starting at maxTime keeps the effect finished until a click hits the collider.
		time = maxTime;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		//collision animation
		if (time < maxTime) {
			time += Time.fixedDeltaTime;
			// Alpha rises from 0 to 1 over maxTime after each hit, e.g. 0.25 s into 0.5 s gives
			// 0.5.
			renderer.material.SetFloat ("m_CollisionAlpha", time / maxTime);
		}
		
		if (Input.GetMouseButton (0)) { //change the position of the collision animation (for debug) using raycast
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// The hit texture coordinate positions the effect on the material; the ray reaches 100
			// units.
			if(collider.Raycast(ray, out hit, 100f)){
				Debug.Log("TEST: " + hit.textureCoord);
				renderer.material.SetVector("_Collision", new Vector4 (hit.textureCoord.x, hit.textureCoord.y));
				time = 0f;
			}
		}
	}
}
