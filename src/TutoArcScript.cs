/*
 * Animates up to three arc sprites for an upgrade preview. Awake hides them, and setLevel aims and
 * shows the arcs for a level. Update flies each visible arc along its direction and sends all of
 * them back to this object's position once every visible arc has passed Screen.height.
 */
using UnityEngine;

public class TutoArcScript : MonoBehaviour {

	/// <summary>
	/// All three entries must be assigned, since Awake, setLevel and Update dereference each one.
	/// </summary>
	public GameObject[] listArc = new GameObject[3];
	
	private float speed = 200f;
	private Vector2[] listDirArc = new Vector2[3];
	
	void Awake(){
		foreach (GameObject arc in listArc){
			arc.renderer.enabled = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		ConfigManager.Instance.fixScale(transform);
	}
	
	/// <summary>
	/// Only enables renderers and never hides any, so arcs shown by an earlier call stay visible.
	/// AngleAxis(45) about forward turns up counter-clockwise, giving a direction near (-0.71,
	/// 0.71).
	/// </summary>
	void setLevel(int level){
		switch(level){
		case 0:
			Quaternion rot0 = Quaternion.AngleAxis(0, Vector3.forward);
			listArc[0].transform.rotation = rot0;
			listDirArc[0] = rot0 * Vector3.up;
			listArc[0].renderer.enabled = true;
			break;
		case 1:
			Quaternion rot1 = Quaternion.AngleAxis(45, Vector3.forward);
			listArc[1].transform.rotation = rot1;
			listDirArc[1] = rot1 * Vector3.up;
			Quaternion rot2 = Quaternion.AngleAxis(-45, Vector3.forward);
			listArc[2].transform.rotation = rot2;
			listDirArc[2] = rot2 * Vector3.up;
			listArc[1].renderer.enabled = true;
			listArc[2].renderer.enabled = true;
			break;
		case 2:
			Quaternion rot0bis = Quaternion.AngleAxis(0, Vector3.forward);
			listDirArc[0] = rot0bis * Vector3.up;
			listArc[0].transform.rotation = rot0bis;
			Quaternion rot1bis = Quaternion.AngleAxis(-45, Vector3.forward);
			listDirArc[1] = rot1bis * Vector3.up;
			listArc[1].transform.rotation = rot1bis;
			Quaternion rot2bis = Quaternion.AngleAxis(45, Vector3.forward);
			listDirArc[2] = rot2bis * Vector3.up;
			listArc[2].transform.rotation = rot2bis;
			listArc[0].renderer.enabled = true;
			listArc[1].renderer.enabled = true;
			listArc[2].renderer.enabled = true;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		bool back = true;
		for (int i=0; i<3; ++i){
			if (listArc[i].renderer.enabled){
				Vector3 pos = listArc[i].transform.position;
				pos += new Vector3(listDirArc[i].x * speed * Time.deltaTime,listDirArc[i].y * speed * Time.deltaTime,0);
				listArc[i].transform.position = pos;
				
				// A single arc still at or below Screen.height keeps the whole group flying.
				if (listArc[i].transform.position.y <= Screen.height){
					back = false;
				}
			}
		}
		
		if (back){
			foreach (GameObject arc in listArc){
				arc.transform.position = transform.position;
			}
		}
	}
}
