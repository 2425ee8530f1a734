/*
 * Scrolls a background texture and four decor elements downward while the game is not paused. Each
 * element that falls out of view is moved to a random spot above the screen.
 */
using UnityEngine;

public class ParallaxScript : MonoBehaviour {
	public GameObject bg;
	public GameObject elem01;
	public GameObject elem02;
	public GameObject elem03;
	public GameObject elem04;
	public float time;
	
	private float scrollSpeedBG=-0.2f;
	private float scrollSpeedElements=40;
	
	void Start () {
		scrollSpeedElements*=ConfigManager.Instance.MulScale.y;
		time=0;
		ConfigManager.Instance.fixScale(this.transform); 
		Randomize(elem01.transform,0);
		// Each element starts at or above the previous one, so they stack upward.
		Randomize(elem02.transform,elem01.transform.position.y);
		Randomize(elem03.transform,elem02.transform.position.y);
		Randomize(elem04.transform,elem03.transform.position.y);
	}
	void Randomize(Transform t,float yMin){
		// Integer Random.Range excludes its maximum, so x runs from 0 to Screen.width-1 and rot
		// below is 0, 1 or 2 quarter turns.
		int posX=Mathf.FloorToInt(Random.Range(0,Screen.width));	
		int posY=Mathf.FloorToInt(yMin+Random.Range(0f,t.localScale.y));
		t.position=new Vector3(posX,posY,t.position.z);
		int rot=Mathf.FloorToInt(Random.Range(0,3));
		t.Rotate(Vector3.forward*rot*90);
	}
	void FixedUpdate () {
		// Time stops while paused, so the background offset resumes where it left off.
		if(GameManagerScript.Instance.pause){
			return;	
		}
		time+=Time.fixedDeltaTime;
		float speed=time*scrollSpeedBG;
		bg.renderer.material.SetTextureOffset("_MainTex",new Vector2(0,speed));
		elem01.transform.position-=new Vector3(0,Time.fixedDeltaTime*scrollSpeedElements);	
		elem02.transform.position-=new Vector3(0,Time.fixedDeltaTime*scrollSpeedElements);	
		elem03.transform.position-=new Vector3(0,Time.fixedDeltaTime*scrollSpeedElements);	
		elem04.transform.position-=new Vector3(0,Time.fixedDeltaTime*scrollSpeedElements);	
		// An element is recycled once its centre is half its height below zero, and it reappears
		// half its height above the top.
		if(elem01.transform.position.y<-elem01.transform.localScale.y/2){
			Randomize(elem01.transform,Screen.height+elem01.transform.localScale.y/2);
		}
		if(elem02.transform.position.y<-elem02.transform.localScale.y/2){
			Randomize(elem02.transform,Screen.height+elem02.transform.localScale.y/2);
		}
		if(elem03.transform.position.y<-elem03.transform.localScale.y/2){
			Randomize(elem03.transform,Screen.height+elem03.transform.localScale.y/2);
		}
		if(elem04.transform.position.y<-elem04.transform.localScale.y/2){
			Randomize(elem04.transform,Screen.height+elem04.transform.localScale.y/2);
		}
	}
}
