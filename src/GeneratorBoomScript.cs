/*
 * Plays a timed series of explosions at scaled offsets from this object's position. Each explosion
 * drops a falling BonusStar and plays a sound. Once every one has gone off, the object destroys
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class GeneratorBoomScript : MonoBehaviour
{
	
	public GameObject explosion ; 
	
	public List<Boom> listBoom = new List<Boom>() ;
	
	float time = 0.0f ;
	
	// Use this for initialization
	void Start ()
	{
		time = 0.0f ;
	}
	
	void FixedUpdate ()
	{
		
		if(GameManagerScript.Instance.pause)
			return;
		
		time += Time.fixedDeltaTime ;
		
		int finishCount = 0 ;
		
		foreach(Boom boomIter in listBoom)
		{
			
			if(!boomIter.finish)
			{			
				
				if( time > boomIter.time)
				{
					
					
					SoundManager.Instance.playSound(SoundType.Explosion);
					
					GameObject bonusStar = Instantiate(ConfigManager.Instance.GetPrefab("BonusStar")
													   ,this.transform.position+new Vector3(boomIter.offset.x*ConfigManager.Instance.MulScale.x,boomIter.offset.y*ConfigManager.Instance.MulScale.y)
													   ,Quaternion.identity) as GameObject;
					
					BonusScript bonusSc = bonusStar.GetComponent<BonusScript>() ;
					bonusSc.speed = GameManagerScript.Instance.speedBonus * ConfigManager.Instance.MulScale.y ;
					
					Instantiate(explosion,this.transform.position+new Vector3(boomIter.offset.x*ConfigManager.Instance.MulScale.x,boomIter.offset.y*ConfigManager.Instance.MulScale.y) ,Quaternion.identity);
					boomIter.finish = true ;
				}
			}			
			else
			{
				finishCount ++ ;
			}
			
		}
		
		// finishCount only counts booms that had already finished before this step, so the object
		// is destroyed one step after the last explosion. An empty list is destroyed on the first
		// unpaused step.
		if(finishCount >= listBoom.Count)
			Destroy(this.gameObject);
		
	}
		
}
