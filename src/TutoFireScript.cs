/*
 * Animates six fire sprites for an upgrade preview. Awake parks each one hidden at a fixed local
 * offset and aims it, and setLevel shows two, four or all six. Update moves the visible fires at
 * 400 units per second and returns every fire to its offset once all visible ones are above
 * Screen.height.
 */
using UnityEngine;

public class TutoFireScript : MonoBehaviour {
	
	public GameObject[] listFire = new GameObject[6];
	
	private float speed = 400f;
	private Vector2[] listDirFire = new Vector2[6];
	private Vector3[] listPosFire = new Vector3[6];
	
	void Awake(){
		// Offsets come in mirrored pairs, 0 with 5, 1 with 4 and 2 with 3, so the pattern is
		// symmetric about this object.
		listPosFire[0] = new Vector3(4f,24f,0f);
		listPosFire[1] = new Vector3(14f,0f,0f);
		listPosFire[2] = new Vector3(11f,6f,0f);
		listPosFire[3] = new Vector3(-11f,6f,0f);
		listPosFire[4] = new Vector3(-14f,0f,0f);
		listPosFire[5] = new Vector3(-4f,24f,0f);
		
		for (int i=0; i<6; ++i){
			listFire[i].renderer.enabled = false;
			listFire[i].transform.localPosition = listPosFire[i];
		}
		
		listDirFire[0] = Vector3.up;
		// A -20 degree turn tilts up clockwise to about (0.34, 0.94), so fires 1 and 2, which have
		// positive x offsets, drift right; fires 3 and 4 mirror this with +20.
		Quaternion rot1 = Quaternion.AngleAxis(-20, Vector3.forward);
		listFire[1].transform.rotation = rot1;
		listDirFire[1] = rot1 * Vector3.up;
		
		Quaternion rot2 = Quaternion.AngleAxis(-20, Vector3.forward);
		listFire[2].transform.rotation = rot2;
		listDirFire[2] = rot2 * Vector3.up;
		
		Quaternion rot3 = Quaternion.AngleAxis(20, Vector3.forward);
		listFire[3].transform.rotation = rot3;
		listDirFire[3] = rot3 * Vector3.up;
		
		Quaternion rot4 = Quaternion.AngleAxis(20, Vector3.forward);
		listFire[4].transform.rotation = rot4;
		listDirFire[4] = rot4 * Vector3.up;
		
		listDirFire[5] = Vector3.up;
		
	}
	
	// Use this for initialization
	void Start () {
		ConfigManager.Instance.fixScale(transform);
	}
	
	void setLevel(int level){
		switch(level){
		case 0:
			listFire[0].renderer.enabled = true;
			listFire[5].renderer.enabled = true;
			break;
		case 1:
			listFire[0].renderer.enabled = true;
			listFire[1].renderer.enabled = true;
			listFire[4].renderer.enabled = true;
			listFire[5].renderer.enabled = true;
			break;
		case 2:
			listFire[0].renderer.enabled = true;
			listFire[1].renderer.enabled = true;
			listFire[2].renderer.enabled = true;
			listFire[3].renderer.enabled = true;
			listFire[4].renderer.enabled = true;
			listFire[5].renderer.enabled = true;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		bool back = true;
		for (int i=0; i<6; ++i){
			if (listFire[i].renderer.enabled){
				Vector3 pos = listFire[i].transform.position;
				pos += new Vector3(listDirFire[i].x * speed * Time.deltaTime,listDirFire[i].y * speed * Time.deltaTime,0);
				listFire[i].transform.position = pos;
				
				if (listFire[i].transform.position.y <= Screen.height){
					back = false;
				}
			}
		}
		
		// The reset writes local offsets only, so the rotations set in Awake are kept and just the
		// positions return.
		if (back){
			for (int i=0; i<6; ++i){
				listFire[i].transform.localPosition = listPosFire[i];
			}
		}
	}
}
