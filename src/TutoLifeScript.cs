/*
 * Pulses the container's x scale for a life upgrade preview, ramping linearly from scaleMin to
 * scaleMax over two seconds and then jumping back.
 */
using UnityEngine;

public class TutoLifeScript : MonoBehaviour {
	
	public GameObject container;
	
	private float time = 0f;
	private float timeAnim = 2f;
	
	private float scaleMin;
	private float scaleMax;
	
	// Use this for initialization
	void Start () {
		ConfigManager.Instance.fixScale(transform);
	}
	
	void setLevel(int level){
		switch(level){
		case 0:
			scaleMin = 0.5f;
			scaleMax = 0.66f;
			break;
		case 1:
			scaleMin = 0.66f;
			scaleMax = 0.82f;
			break;
		case 2:
			scaleMin = 0.82f;
			scaleMax = 1f;
			break;
		}
		container.transform.localScale = new Vector3(scaleMin,1f,1f); 
		time = 0;
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		if (time > timeAnim){
			time -= timeAnim;
		}
		
		// At level 1, one second in, this gives 0.66 + 0.16 * 1 / 2 = 0.74. Before setLevel runs,
		// both bounds are 0.
		float scale = scaleMin + (scaleMax - scaleMin) * time / timeAnim;

		container.transform.localScale = new Vector3(scale,1f,1f); 
	}
}
