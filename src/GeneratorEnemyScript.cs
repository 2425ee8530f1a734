/*
 * Spawns info.nb enemies of the type named by info.id at info.pos, one every info.rate seconds,
 * starting on the first unpaused step. Each enemy gets its own copy of the movements, and the
 * object destroys itself after the last one.
 */
using UnityEngine;

public class GeneratorEnemyScript : MonoBehaviour
{
	
	public ObjectInfo info;
	
	float time = 0.0f ;
	
	int nbGen = 0 ;
	
	/// <summary>
	/// Shared by all generators and filled once, with "Enemy01" to "Enemy09" then "Enemy10".
	/// </summary>
	static GameObject[] listEnemy ;
	
	void Awake()
	{
		
	}
	
	
	// Use this for initialization
	void Start ()
	{
		
		if(listEnemy == null)
		{
			listEnemy = new GameObject[10];
			
			for(int i = 0 ;  i < 10 ; ++i)
			{
				
				if(i<9)
					listEnemy[i] = ConfigManager.Instance.GetPrefab("Enemy0"+(i+1));
				else
					listEnemy[i] = ConfigManager.Instance.GetPrefab("Enemy"+(i+1));
				
			}
		}
		
		time = 0.0f;
		nbGen = 0;
	}
	
	
	void FixedUpdate ()
	{
		
		if(GameManagerScript.Instance.pause)
			return;
		
		time -= Time.fixedDeltaTime ;
		
		if(time <=0)
		{
			// info.id is 1-based: "3" selects Enemy03.
			GameObject enemy = Instantiate(listEnemy[int.Parse(info.id)-1]
			, info.pos,Quaternion.identity) as GameObject;
			
			EnemyScript script = enemy.GetComponent<EnemyScript>() ;
			
			foreach(IAction mvt in info.listMvt)
			{
				script.listMvt.Add(mvt.clone());
			}
			
			// Adding the rate keeps any overshoot, so spawns stay evenly spaced.
			time += info.rate ;
			
			nbGen ++ ;
			if(nbGen>=info.nb)
				Destroy(this.gameObject);
			
		}
		
	}
	
}
