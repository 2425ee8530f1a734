/*
 * Feeds a time-scaled value into the material's _dt shader parameter every frame.
 */
using UnityEngine;

public class MissileScript : MonoBehaviour {
	public float speedTrail=0;
	void Update () {
		this.renderer.material.SetFloat("_dt",Time.fixedTime*speedTrail);
	}
}
