/*
 * Animates up to three missile sprites for an upgrade preview. Awake hides them, and setLevel aims
 * and shows one for level 0, two angled ones for level 1 and all three for level 2. Update moves
 * the visible missiles along their directions and returns the whole set to this object's position
 * when none remain at or below Screen.height.
 */
using UnityEngine;

public class TutoMissileScript : MonoBehaviour {

	public GameObject[] listMissile = new GameObject[3];
	
	private float speed = 200f;
	private Vector2[] listDirMissile = new Vector2[3];
	
	void Awake(){
		foreach (GameObject missile in listMissile){
			missile.renderer.enabled = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		ConfigManager.Instance.fixScale(transform);
	}
	
	/// <summary>
	/// Renderers are only switched on here, so a lower level set after a higher one leaves the
	/// extra missiles shown. Levels 1 and 2 give missiles 1 and 2 opposite angles.
	/// </summary>
	void setLevel(int level){
		switch(level){
		case 0:
			Quaternion rot0 = Quaternion.AngleAxis(0, Vector3.forward);
			listMissile[0].transform.rotation = rot0;
			listDirMissile[0] = rot0 * Vector3.up;
			listMissile[0].renderer.enabled = true;
			break;
		case 1:
			Quaternion rot1 = Quaternion.AngleAxis(45, Vector3.forward);
			listMissile[1].transform.rotation = rot1;
			listDirMissile[1] = rot1 * Vector3.up;
			Quaternion rot2 = Quaternion.AngleAxis(-45, Vector3.forward);
			listMissile[2].transform.rotation = rot2;
			listDirMissile[2] = rot2 * Vector3.up;
			listMissile[1].renderer.enabled = true;
			listMissile[2].renderer.enabled = true;
			break;
		case 2:
			Quaternion rot0bis = Quaternion.AngleAxis(0, Vector3.forward);
			listDirMissile[0] = rot0bis * Vector3.up;
			listMissile[0].transform.rotation = rot0bis;
			Quaternion rot1bis = Quaternion.AngleAxis(-45, Vector3.forward);
			listDirMissile[1] = rot1bis * Vector3.up;
			listMissile[1].transform.rotation = rot1bis;
			Quaternion rot2bis = Quaternion.AngleAxis(45, Vector3.forward);
			listDirMissile[2] = rot2bis * Vector3.up;
			listMissile[2].transform.rotation = rot2bis;
			listMissile[0].renderer.enabled = true;
			listMissile[1].renderer.enabled = true;
			listMissile[2].renderer.enabled = true;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		bool back = true;
		for (int i=0; i<3; ++i){
			if (listMissile[i].renderer.enabled){
				Vector3 pos = listMissile[i].transform.position;
				// At 200 units per second and a 1/60 s frame, a straight missile rises about 3.3
				// units per frame.
				pos += new Vector3(listDirMissile[i].x * speed * Time.deltaTime,listDirMissile[i].y * speed * Time.deltaTime,0);
				listMissile[i].transform.position = pos;
				
				if (listMissile[i].transform.position.y <= Screen.height){
					back = false;
				}
			}
		}
		
		if (back){
			foreach (GameObject missile in listMissile){
				missile.transform.position = transform.position;
			}
		}
	}
}
