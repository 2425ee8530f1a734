using UnityEngine;

public class TutoBigLaserScript : MonoBehaviour {
	
	public float speedEffect = 3.0f;
	public float timeEffectStorm = 5.0f;
	
	private float dtEffect = 0f;
	private float dtEffectStorm = 0f;
	
	public GameObject storm;
	public GameObject bigLaser;
	public GameObject container;
	
	// Use this for initialization
	void Start () {
		dtEffect = 0;
		ConfigManager.Instance.fixScale(transform);
	}
	
	void setLevel(int level){
		float scale = 1f;
		switch(level){
		case 0:
			scale = 1f;
			break;
		case 1:
			scale = 1.25f;
			break;
		case 2:
			scale = 1.5f;
			break;
		}
		// Only x and y are scaled, so the laser grows to 125% or 150% in the plane while keeping
		// its depth.
		container.transform.localScale = new Vector3(scale,scale,1f);
	}
	
	// Update is called once per frame
	void Update () {
		// This advances with the frame's deltaTime. At 3 per second the shader's _dt wraps from 1
		// to 0 about three times a second.
		dtEffect += speedEffect * Time.deltaTime;
		if (dtEffect >= 1){
			dtEffect -= 1.0f;
		}
		
		bigLaser.renderer.material.SetFloat("_dt",dtEffect);
		
		dtEffectStorm += Time.deltaTime;
		if (dtEffectStorm > timeEffectStorm){
			dtEffectStorm -= timeEffectStorm;
		}
		
		// The storm value is normalised to 0..1, so one full storm cycle takes timeEffectStorm
		// seconds.
		storm.renderer.material.SetFloat("_dt",dtEffectStorm / timeEffectStorm);
		 
	}
}
