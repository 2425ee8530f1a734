/*
 * Runs one play session. It loads a level's XML from Resources into a list of timed spawn entries,
 * and FixedUpdate steps a level clock, spawning each entry once its time has passed: enemy
 * generators, bonuses, bosses and warnings. It also tracks lives, bombs, score and stars, respawns
 * the ship after a delay, drops timed bonuses while a boss is active, and moves to the next level
 * or restarts. Awake sets the static Instance and levelAsset before Start reads the level and
 * creates the ship, HUD and pause layer. The Score setter writes to the HUD script that Start
 * assigns, so it must not be set before Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class GameManagerScript : MonoBehaviour
{
	
	
	/// <summary>
	/// Indexed by ManagerScript.Instance.diff in getRatio, which readLevel and nextLevel treat as 0
	/// to 2, one entry per difficulty.
	/// </summary>
	public RatioDiff[] listRatio = new RatioDiff[3];
	
	public RatioUp listRatioUp;
	
	public TextAsset levelAsset;
	
	public GameObject generatorEnemy ;
	
	/// <summary>
	/// Both are overwritten in Start and restart from the stored upgrade levels, so these initial
	/// values are not used in play.
	/// </summary>
	public int nbLife = 3;
	public int nbBomb = 3;
	
	public float damageBomb = 10.0f;
	
	public float speedBonus = 0.0f;
	
	/// <summary>
	/// Read by FixedUpdate here and in both generators; while true, the level clock, respawn delay,
	/// boss bonus timer and spawning all stop.
	/// </summary>
	public bool pause = false;
	public GameObject pauseLayer ;
	public GameObject hudLayer ;
	HudScript hudLayerScript ;
	
	public int nbStar = 0;
	
	public GameObject starShip;
	
	/// <summary>
	/// Filled by readLevel in file order. The spawn loop walks it from index and stops at the first
	/// entry not yet due, so an entry placed after a later-timed one waits for it.
	/// </summary>
	List<ObjectInfo> listObjects = new List<ObjectInfo>();
	
	
	int score = 0 ;
	
	int idLevel = 0;
	
	
	///Bonus
	public int[] levelUp = new int[10];
	
	GameObject bonusArc ; 
	GameObject bonusMissile ; 
	GameObject bonusFire ; 
	GameObject bonusShield ; 
	GameObject bonusHealth ;
	GameObject bonusBigLaser ;
	GameObject bonusMini ;
	
	GameObject endScore ; 
	int idBG = 0;
	
	public bool unlockUpgrade = false;
	
	GameObject BG ;
	/// <summary>
	/// Background prefab numbers, indexed by idBG. Evolution uses level minus one and Survival uses
	/// a random value below levelMax, so the array must be at least that long.
	/// </summary>
	public int[] listBG = new int[10];
	
	public float timeBossBonus = 10.0f;
	
	/// <summary>
	/// Weapon level per slot, indexed by BonusType values and slots 4 and 5; -1 means the weapon is
	/// off. Each non-reset respawn lowers every active slot by one.
	/// </summary>
	public int[] listLevelShoot = new int[6];
	
	public int Score
	{
		get
		{
			return score;
		}
		set
		{
			 score = value;
			 hudLayerScript.score = score;
		}
	}
	
	private static GameManagerScript instance = null;
	public static GameManagerScript Instance
	{
		get
		{
			return instance;
		}
	}
	
	public int GetLevelUp(UpgradeType up){
		return levelUp[(int)up];
	}
	
	public RatioDiff getRatio()
	{
		return listRatio[ManagerScript.Instance.diff];
	} 
	
	/// <summary>
	/// Each upgrade level comes from PlayerPrefs key "up" plus its index, or is forced to 100 by
	/// unlockUpgrade. nbBomb and nbLife are read from PlayerPrefs directly in Start and restart, so
	/// unlockUpgrade does not change them.
	/// </summary>
	void Awake()
    {
		instance = this;
		idLevel = ManagerScript.Instance.level;
		levelAsset = Resources.Load("XML/level"+idLevel) as TextAsset;
		
		for(int i = 0; i < 10;++i)
		{
			levelUp[i] = PlayerPrefs.GetInt("up"+i,0);
			
			if(unlockUpgrade)
				levelUp[i]= 100;
		}
		
		// moveType is true only when the stored "move" value is exactly 1.
		moveType = (PlayerPrefs.GetInt("move",0) == 1);
		
		SoundManager.Instance.playMusic(SoundType.Music);
  	}


	// Use this for initialization
	void Start()
	{
		// Starting loadout: Arc, Missile and BigLaser off, Fire and slots 4 and 5 at level 0.
		listLevelShoot[(int)BonusScript.BonusType.Arc] = -1;
		listLevelShoot[(int)BonusScript.BonusType.Fire] = 0;
		
		listLevelShoot[(int)BonusScript.BonusType.Missile] = -1; 
		
		listLevelShoot[(int)BonusScript.BonusType.BigLaser] = -1; 
		listLevelShoot[4] = 0; 
		
		listLevelShoot[5] = 0; 
		
		Instantiate(ConfigManager.Instance.GetPrefabAtlas("GameCollection"), Vector3.zero, Quaternion.identity) ;
		
		Instantiate(ConfigManager.Instance.GetPrefabAtlas("ShipCollection"), Vector3.zero, Quaternion.identity) ;
		
		Instantiate(ConfigManager.Instance.GetPrefabAtlas("Animation"), Vector3.zero, Quaternion.identity) ;
		
		Instantiate(ConfigManager.Instance.GetPrefabAtlas("BtnCollection"), Vector3.zero, Quaternion.identity) ;
		
		// Evolution level 3 gives idBG 2, and level 0 gives -1, which the clamp below turns into
		// 0. Random.Range on ints excludes the upper bound, so Survival picks from 0 to levelMax
		// minus 1.
		if(ManagerScript.Instance.mode == GameType.Evolution)
			idBG = ManagerScript.Instance.level-1  ;
		else
		{
			idBG = Random.Range(0,ManagerScript.Instance.levelMax)  ;
		}
		
		if(idBG < 0)
			idBG = 0 ;
		BG = Instantiate(ConfigManager.Instance.GetPrefab("BG" + listBG[idBG] ),Vector3.zero, Quaternion.identity) as GameObject; 
		
		// The background prefab must hold a tk2dCameraAnchor child; it is tied to the main
		// camera's tk2dCamera so the background follows it.
		tk2dCameraAnchor anchor = BG.GetComponentInChildren<tk2dCameraAnchor>() ;
		anchor.tk2dCamera = Camera.main.GetComponent<tk2dCamera>() ;
		
		bonusArc = ConfigManager.Instance.GetPrefab("BonusArc");
		bonusMissile = ConfigManager.Instance.GetPrefab("bonusMissile");
		bonusFire = ConfigManager.Instance.GetPrefab("bonusFire");
		bonusShield = ConfigManager.Instance.GetPrefab("bonusShield");
		bonusHealth = ConfigManager.Instance.GetPrefab("BonusHealth");
		bonusBigLaser = ConfigManager.Instance.GetPrefab("BonusBigLaser");
		bonusMini = ConfigManager.Instance.GetPrefab("BonusMini");
		
		// Created once and kept hidden; showEndScore and restart only toggle it.
		endScore = Instantiate(ConfigManager.Instance.GetPrefab("EndScore"),
		new Vector3(0.0f,0.0f,-6.0f),Quaternion.identity) as GameObject;
		endScore.SetActiveRecursively(false);
		
		// index and time form the per-level clock; totalTime covers the whole run and is what the
		// end screen reports.
		index = 0;
		time = 0.0f;
		totalTime = 0.0f;
		
		// One bomb and two lives plus the upgrade level. For example, NbBomb at level 2 gives 3
		// bombs, and NbLife at level 1 gives 3 lives.
		nbBomb = 1 + PlayerPrefs.GetInt("up"+(int)UpgradeType.NbBomb,0);
		nbLife = 2 + PlayerPrefs.GetInt("up"+(int)UpgradeType.NbLife,0);
		
		
		// listObjects must be filled before the first FixedUpdate, which reads it.
		readLevel() ;
		
		// Centred horizontally, below y 0 by 50 scaled units, at depth -2 like the spawned
		// objects.
		starShip = Instantiate(ConfigManager.Instance.GetPrefab("Ship") ,new Vector3(Screen.width/2,-50.0f*ConfigManager.Instance.MulScale.y,-2),Quaternion.identity) as GameObject;
		hudLayer = Instantiate(ConfigManager.Instance.GetPrefab("HUD") ,new Vector3(0,0,-3),Quaternion.identity) as GameObject;
		
		hudLayerScript= hudLayer.GetComponent<HudScript>();
		hudLayerScript.damageBomb = damageBomb;
		hudLayerScript.gms = this ;
		
		pauseLayer = Instantiate(ConfigManager.Instance.GetPrefab("Pause") ,new Vector3(Screen.width/2,Screen.height/2,-7),Quaternion.identity) as GameObject;
		pauseLayer.SetActiveRecursively(false);
		
		// Placed at x equal to twice the screen width. For example, a width of 480 gives 960.
		Instantiate(ConfigManager.Instance.GetPrefab("Enemy01"),new Vector3(Screen.width<<1,0,0),Quaternion.identity);
		
		PluginScript.Instance.track(stringLevelTracker());
		
	}
	
	 /// <summary>
	 /// For Survival, difficulty 1 and level 4, this returns "/game/Survival/medium/4". An
	 /// unmatched difficulty or mode leaves that segment empty.
	 /// </summary>
	 string stringLevelTracker()
	{
		string levelstring = string.Empty ;
		string difficulty = string.Empty;
		
		switch(ManagerScript.Instance.diff)
		{
		case 0 :difficulty = "easy";break ;
		case 1 :difficulty = "medium";break ;
		case 2 :difficulty = "hard";break ;
		
		}
		
		string typemode = string.Empty;
		
		switch(ManagerScript.Instance.mode)
		{
		case GameType.Evolution :typemode = "Evolution";break ;
		case GameType.Survival :typemode = "Survival";break ;
		
		}
		
		
		levelstring = "/game/"+typemode+"/"+difficulty+"/"+ManagerScript.Instance.level ;
		
		return levelstring;
		}
	
	
	/// <summary>
	/// Each &lt;object&gt; element becomes one ObjectInfo. Entries whose count ends at 0 or less
	/// are dropped. Only enemy and boss entries read their child elements as movement steps.
	/// </summary>
	void readLevel(){
		
			
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(levelAsset.text);
		
		XmlNodeList objectNodes = doc.GetElementsByTagName("object");
		
		listObjects.Clear();
		
		ObjectInfo obj ;
		
		foreach(XmlNode node in objectNodes)
		{
			obj = new ObjectInfo();
			
			// A missing type, id, time, x, y, rate or nb attribute throws here. Decimals are read
			// with a point, as the files are written, whatever the device's language.
			obj.type = node.Attributes["type"].Value; 
			
			obj.id = node.Attributes["id"].Value;
			obj.time = float.Parse(node.Attributes["time"].Value, CultureInfo.InvariantCulture);
			
			
			// x and y are parsed as whole numbers and scaled per axis by MulScale, so the level
			// files use unscaled integer coordinates.
			obj.pos = new Vector3(ConfigManager.Instance.MulScale.x*int.Parse(node.Attributes["x"].Value),
				ConfigManager.Instance.MulScale.y*int.Parse(node.Attributes["y"].Value)
				,-2);
			
			obj.rate = float.Parse(node.Attributes["rate"].Value, CultureInfo.InvariantCulture);
			obj.nb = int.Parse(node.Attributes["nb"].Value);
			
			// The difficulty attribute overrides nb when present. For example, nb="5" nbHard="8"
			// gives 8 on difficulty 2 and 5 on the others.
			switch(ManagerScript.Instance.diff)
			{
			case 0: if(node.Attributes["nbEasy"]!=null)
					obj.nb = int.Parse(node.Attributes["nbEasy"].Value);
					break;
			case 1: if(node.Attributes["nbMedium"]!=null)
					obj.nb = int.Parse(node.Attributes["nbMedium"].Value);
					break;
			case 2: if(node.Attributes["nbHard"]!=null)
					obj.nb = int.Parse(node.Attributes["nbHard"].Value);
					break;
			}
			
			if(obj.nb>0)
			{
				
				if(obj.type == "enemy" || obj.type == "boss")
				{
					XmlNodeList movementsNodes = node.ChildNodes ;
					
					readMvt(movementsNodes, obj.listMvt);
					
				}
				
				listObjects.Add(obj) ;
			}
		}
		
	}
	
	/// <summary>
	/// Advances ManagerScript's level and reloads its XML. In Survival, passing levelMax wraps the
	/// level to 0 and raises difficulty, up to 2: with levelMax 10, level 10 becomes 0 and
	/// difficulty 1 becomes 2. Evolution also swaps the background and clears stars and score. With
	/// res true, restart then resets the whole run. With res false, which FixedUpdate passes in
	/// Survival, lives, bombs, score and totalTime carry over.
	/// </summary>
	public void nextLevel(bool res = true )
	{
		
		ManagerScript.Instance.level++ ;
		
		if(ManagerScript.Instance.mode == GameType.Survival && ManagerScript.Instance.level > ManagerScript.Instance.levelMax)
		{
			ManagerScript.Instance.level = 0 ;
			ManagerScript.Instance.diff ++ ;
			if(ManagerScript.Instance.diff > 2)
				ManagerScript.Instance.diff = 2;
			
		}
				
		idLevel = ManagerScript.Instance.level;
		levelAsset = Resources.Load("XML/level"+idLevel) as TextAsset;
		
		if(ManagerScript.Instance.mode == GameType.Evolution)
		{
		
			// The old background is destroyed before the new one is created, so two are never
			// shown together.
			Destroy(BG);	
			idBG = ManagerScript.Instance.level-1  ;
			
			if(idBG < 0)
				idBG = 0 ;
			BG = Instantiate(ConfigManager.Instance.GetPrefab("BG"+listBG[idBG]),Vector3.zero, Quaternion.identity) as GameObject; 
			
			tk2dCameraAnchor anchor = BG.GetComponentInChildren<tk2dCameraAnchor>() ;
			anchor.tk2dCamera = Camera.main.GetComponent<tk2dCamera>() ;
		}
		
		readLevel() ;
		
		time = 0.0f;
		
		index = 0;
		
		if(ManagerScript.Instance.mode == GameType.Evolution)
		{
			// Assigns the fields directly, so the HUD's score is not updated here.
			nbStar = 0 ;
			score = 0;
		}
		
		if(res)
			restart()	;
		else
		SoundManager.Instance.playMusic(SoundType.Music);	
		
		PluginScript.Instance.track(stringLevelTracker()+"/next");
	}
	
	
	/// <summary>
	/// Hides the HUD and shows the end screen with totalTime truncated to whole seconds. Destroying
	/// the ship and nulling the field also stops FixedUpdate's Evolution check from setting Extro
	/// on it.
	/// </summary>
	public void showEndScore(bool win)
	{
		if(win)
			PluginScript.Instance.track(stringLevelTracker()+"/finish/win");
		else
			PluginScript.Instance.track(stringLevelTracker()+"/finish/loose");
		
		hudLayer.SetActiveRecursively(false);
		
		EndScoreScript endScript = endScore.GetComponent<EndScoreScript>() ;
		
		endScript.enabled = true ;
		endScript.setScore(win,(int)totalTime,nbStar,score) ;
		endScore.SetActiveRecursively(true);
		
		Destroy(starShip);
		
		starShip = null ;
		
	}
	
	/// <summary>
	/// Resets counters and the level clock but does not reread the XML, so the same parsed entries
	/// replay from the start. respawnShip(true) creates a fresh ship with the starting loadout.
	/// </summary>
	public void restart(){
		
		SoundManager.Instance.playMusic(SoundType.Music);	
		PluginScript.Instance.track(stringLevelTracker()+"/restart");
		
		verifEnd = 0;
		bossIsActive = false;
		
		nbBomb = 1 + PlayerPrefs.GetInt("up"+(int)UpgradeType.NbBomb,0);
		nbLife = 2 + PlayerPrefs.GetInt("up"+(int)UpgradeType.NbLife,0);
		
		time = 0.0f;
		index = 0;
		
		score = 0 ;
		nbStar = 0 ;
		totalTime = 0.0f;
		
		respawnShip(true);
		
		hudLayerScript.restart();
		
		hudLayer.SetActiveRecursively(true);
		endScore.SetActiveRecursively(false);
		
	}
	
	/// <summary>
	/// At zero lives the run ends at once. Otherwise FixedUpdate creates a new ship after
	/// timeRespawn seconds.
	/// </summary>
	public void loseLife()
	{
		nbLife --;
		hudLayerScript.loseLife();
		if(nbLife <= 0)
		{
			showEndScore(false);
		}
		else
		{
			timeCurRespawn = 0.0f;
			mustRespawn = true;
		}
	}
	
	
	/// <summary>
	/// With reset, every weapon is turned off and Fire is set to level 0. Otherwise each active
	/// weapon drops one level. For example, Fire 0 and Arc 1 become Fire -1 and Arc 0; Arc counts
	/// as a main weapon, so Fire stays off.
	/// </summary>
	public void respawnShip(bool reset = false)
	{
		if(reset)
		{
			for(int i = 0 ; i < 6 ; ++i)
			{
				 listLevelShoot[i] = -1;
			}
			
			listLevelShoot[(int)BonusScript.BonusType.Fire] = 0 ;
		}
		else
		{
			bool hasMainShoot = false ;
			
			for(int i = 0 ; i < 6 ; ++i)
			{
				if(listLevelShoot[i] >=0)
				{
					listLevelShoot[i] --;
					 hudLayerScript.setHudShoot((BonusScript.BonusType)i, listLevelShoot[i]);
				}
					
				// The missile does not count as a main weapon; if nothing else stays active and fire
				// is off, fire goes back to level 0 so the ship can still shoot.
				if(listLevelShoot[i] >=0 && i != (int)BonusScript.BonusType.Missile)
					hasMainShoot = true;
			}
			
			if(!hasMainShoot && listLevelShoot[(int)BonusScript.BonusType.Fire] < 0 )
				listLevelShoot[(int)BonusScript.BonusType.Fire] = 0;
			
			
		}
		
		starShip = Instantiate(ConfigManager.Instance.GetPrefab("Ship") ,new Vector3((Screen.width/2),-50.0f*ConfigManager.Instance.MulScale.y,-2),Quaternion.identity) as GameObject;
	}
	
	/// <summary>
	/// Appends one action per child element in order and recurses into repeater children. An
	/// element whose type matches none of the cases adds nothing.
	/// </summary>
	private void readMvt(XmlNodeList movementsList , List<IAction> listMvt)
	{
		foreach(XmlNode mvt in movementsList)
		{
			
			switch(mvt.Attributes["type"].Value)
			{
				
			case "pause" :
				PauseAction pause = new PauseAction();
				pause.timePause = int.Parse(mvt.Attributes["time"].Value);
				
				listMvt.Add(pause);
				break ;
				
			case "linear" :
				LinearAction linear = new LinearAction();
				linear.endPos = new Vector2(ConfigManager.Instance.MulScale.x*int.Parse(mvt.Attributes["endX"].Value),ConfigManager.Instance.MulScale.y*int.Parse(mvt.Attributes["endY"].Value));
				
				listMvt.Add(linear);
				break;
				
			case "sin" :
				SinAction sin = new SinAction();
				sin.endPos = new Vector2(ConfigManager.Instance.MulScale.x*int.Parse(mvt.Attributes["endX"].Value),ConfigManager.Instance.MulScale.y*int.Parse(mvt.Attributes["endY"].Value));
				// The amplitude is scaled by the x axis; the oscillation value is used unscaled.
				sin.sinAmpl = ConfigManager.Instance.MulScale.x*float.Parse(mvt.Attributes["sinAmpl"].Value, CultureInfo.InvariantCulture);
				sin.sinOsci = float.Parse(mvt.Attributes["sinOsci"].Value, CultureInfo.InvariantCulture);
				
				listMvt.Add(sin);
				break;
				
			case "bezier" :
				BezierAction bezier = new BezierAction();
				bezier.endPos = new Vector2(ConfigManager.Instance.MulScale.x*int.Parse(mvt.Attributes["endX"].Value),ConfigManager.Instance.MulScale.y*int.Parse(mvt.Attributes["endY"].Value));
				bezier.ptControl = new Vector2(ConfigManager.Instance.MulScale.x*int.Parse(mvt.Attributes["ptX"].Value),ConfigManager.Instance.MulScale.y*int.Parse(mvt.Attributes["ptY"].Value));
				
				listMvt.Add(bezier);
				break;
			case "repeater" :
				RepeaterAction repeater = new RepeaterAction();
				repeater.nb = int.Parse(mvt.Attributes["nb"].Value);
				
				// A count of 0 becomes 1; other values are kept as parsed.
				if(repeater.nb == 0 )
					repeater.nb = 1;
				
				XmlNodeList movementsNodes = mvt.ChildNodes ;
				readMvt(movementsNodes,repeater.listMvt);
				
				listMvt.Add(repeater);
				break;
				
			case "rot" :
				
				RotAction rotation = new RotAction();
				rotation.angle = float.Parse(mvt.Attributes["angle"].Value, CultureInfo.InvariantCulture);
				// The centre is scaled per axis; angle and trans are used unscaled.
				rotation.center = new Vector2(ConfigManager.Instance.MulScale.x*float.Parse(mvt.Attributes["centerX"].Value, CultureInfo.InvariantCulture),ConfigManager.Instance.MulScale.y*float.Parse(mvt.Attributes["centerY"].Value, CultureInfo.InvariantCulture));
				rotation.trans = float.Parse(mvt.Attributes["trans"].Value, CultureInfo.InvariantCulture);
				
				listMvt.Add(rotation);
				break ;
				
			default :
				break;
			}
			
		
		}
		
		
		
	}
	
	int index ;
	float time ;
	
	/// <summary>
	/// Reset by Start and restart but not by nextLevel, so in Survival it spans every level of the
	/// run.
	/// </summary>
	float totalTime = 0.0f;
	
	public bool moveType = false;
	
	float timeCurRespawn = 0.0f ;
	/// <summary>
	/// Delay in seconds between losing a life and the new ship appearing.
	/// </summary>
	float timeRespawn = 1.0f ;
	
	bool mustRespawn = false ;
	
	/// <summary>
	/// Set here when a boss entry spawns and cleared by restart. While true, FixedUpdate drops a
	/// random bonus every timeBossBonus seconds.
	/// </summary>
	public bool bossIsActive = false;
	
	float timeCurBossBonus = 0.0f ;
	
	/// <summary>
	/// Counts fixed steps in which all entries were spawned and no Enemy or Bonus objects remained.
	/// Only restart resets it.
	/// </summary>
	int verifEnd = 0;
	
	void FixedUpdate()
	{
		
		if(Instance.pause)
			return;
		
		if(mustRespawn)
		{
			timeCurRespawn+=Time.fixedDeltaTime;
			
			if(timeCurRespawn>=timeRespawn)
			{
				timeCurRespawn = 0;
				mustRespawn = false;
				respawnShip();
			}
		}
		
		
		if(bossIsActive)
		{
			timeCurBossBonus+= Time.fixedDeltaTime ;
		
			if(timeCurBossBonus>=timeBossBonus)
			{
					
				// Subtracting, rather than setting to zero, keeps the overshoot, so drops stay on
				// an even timeBossBonus period.
				timeCurBossBonus -= timeBossBonus; 
					
				// x is a random whole value from a quarter up to, but not including, three
				// quarters of the screen width. y is 500 scaled units.
				Vector3 posToSpawn =  new Vector3(Random.Range(Screen.width/4,Screen.width*3/4),500.0f*ConfigManager.Instance.MulScale.y,-2);
	
				int numBossBonus = 3 ;
				
				// Three bonuses are always offered, and up to four more are added when their
				// upgrade is unlocked.
				GameObject[] tabBossBonus = new GameObject[7]; 
				
				tabBossBonus[0] = bonusShield ;
				tabBossBonus[1] = bonusHealth ;
				tabBossBonus[2] = bonusMini ;
				
				if(levelUp[(int)UpgradeType.Power_Fire] > 0)
				{
					tabBossBonus[numBossBonus] = bonusFire ;
					numBossBonus ++ ;
				}
				
				if(levelUp[(int)UpgradeType.Power_Missile] > 0)
				{
					tabBossBonus[numBossBonus] = bonusMissile ;
					numBossBonus ++ ;
				}
				
				if(levelUp[(int)UpgradeType.Power_Arc] > 0)
				{
					tabBossBonus[numBossBonus] = bonusArc ;
					numBossBonus ++ ;
				}
				
				if(levelUp[(int)UpgradeType.Power_BigLaser] > 0)
				{
					tabBossBonus[numBossBonus] = bonusBigLaser ;
					numBossBonus ++ ;
				}
				
				// Random.Range's upper bound is exclusive, so only filled slots can be picked.
				GameObject newBonus = Instantiate(tabBossBonus[Random.Range(0,numBossBonus)],posToSpawn,Quaternion.identity) as GameObject;
				
				if(newBonus!=null)
				{
					
					BonusScript bonusSc = newBonus.GetComponent<BonusScript>() ;
					
					bonusSc.speed = speedBonus * ConfigManager.Instance.MulScale.y ;
					bonusSc.dir = new Vector2(0,-1);
				}
				
			}
		}
		
		// The level is over once every entry has spawned and no objects tagged Enemy or Bonus
		// remain.
		if(index >= listObjects.Count )
		{
			if(GameObject.FindGameObjectsWithTag("Enemy").Length == 0 && GameObject.FindGameObjectsWithTag("Bonus").Length == 0 )
			{
				if(ManagerScript.Instance.mode == GameType.Survival)
				{
					// Not once the last life is lost: the end screen stays on this level.
					if(nbLife > 0)
						nextLevel(false);
				}
				else
				{
					
					verifEnd ++;
				
					// From the 15th finished step onward, the ship's state is set to Extro on each
					// step while the ship exists.
					if(verifEnd>=15)
						if(starShip)
						{
							
							ShipScript sc = starShip.GetComponent<ShipScript>() ;
							sc.setState(ShipScript.ShipState.Extro);
						}

				}
			}
				
		}
		
		totalTime += Time.fixedDeltaTime;
		
		time += Time.fixedDeltaTime;

		// A loop, so every entry due within the same step spawns in that step. The check is
		// strictly greater than, so an entry at time 0 still spawns on the first step, because
		// time has already grown.
		while(index < listObjects.Count && time > listObjects[index].time )
		{

			Debug.Log("Time :"+time);
			if(listObjects[index].type == "enemy")
			{
				GameObject generator = Instantiate(generatorEnemy, listObjects[index].pos,Quaternion.identity) as GameObject;
				GeneratorEnemyScript script = generator.GetComponent<GeneratorEnemyScript>() ;
				
				// The generator shares this ObjectInfo and clones its movements for each enemy it
				// spawns.
				script.info = listObjects[index];
			}
			else if(listObjects[index].type == "bonus")
			{
				GameObject newBonus = null ; 
				
				// A Fire, Missile, Arc or BigLaser bonus spawns only if that upgrade is unlocked,
				// and otherwise nothing spawns. An unknown id spawns a shield.
				switch(listObjects[index].id)
				{
				case "fire" : if(levelUp[(int)UpgradeType.Power_Fire] > 0)
					newBonus = Instantiate(bonusFire,listObjects[index].pos,Quaternion.identity) as GameObject;
							
					break;
				case "missile" : if(levelUp[(int)UpgradeType.Power_Missile] > 0)
					newBonus = Instantiate(bonusMissile,listObjects[index].pos,Quaternion.identity) as GameObject;
					break;
				case "arc" : if(levelUp[(int)UpgradeType.Power_Arc] > 0)
					newBonus = Instantiate(bonusArc,listObjects[index].pos,Quaternion.identity) as GameObject;
					break;
				case "shield" : newBonus = Instantiate(bonusShield,listObjects[index].pos,Quaternion.identity)as GameObject;
					break;
				case "health" : newBonus = Instantiate(bonusHealth,listObjects[index].pos,Quaternion.identity) as GameObject;
					break;
				case "biglaser" : if(levelUp[(int)UpgradeType.Power_BigLaser] > 0)
					newBonus = Instantiate(bonusBigLaser,listObjects[index].pos,Quaternion.identity) as GameObject;
					break;
				
				case "mini" : newBonus = Instantiate(bonusMini,listObjects[index].pos,Quaternion.identity) as GameObject;
					break;
					
				default : 
					newBonus = Instantiate(bonusShield,listObjects[index].pos,Quaternion.identity) as GameObject;
					break;
				}
				
				if(newBonus!=null)
				{
					
					BonusScript bonusSc = newBonus.GetComponent<BonusScript>() ;
					
					bonusSc.speed = speedBonus * ConfigManager.Instance.MulScale.y ;
					bonusSc.dir = new Vector2(0,-1);
				}
				
			}
			else if(listObjects[index].type == "boss")
			{
				Resources.UnloadUnusedAssets() ;
				
				if(Instance.nbLife>0)
					SoundManager.Instance.playMusic(SoundType.MusicBoss,2.0f);
				
				// Boss ids in the file are 1-based: id "2" loads Boss1Collection and Boss1.
				int numBossType = int.Parse(listObjects[index].id)-1;
				
				GameObject bossAtlas =  Instantiate(ConfigManager.Instance.GetPrefabAtlas("Boss"+numBossType+"Collection"), Vector3.zero, Quaternion.identity) as GameObject;

				GameObject boss = Instantiate(ConfigManager.Instance.GetPrefab("Boss"+numBossType)
				                                   	, listObjects[index].pos,Quaternion.identity) as GameObject;
				
				EnemyScript script = boss.GetComponent<EnemyScript>() ;
				script.atlas = bossAtlas;
				
				// Movements are cloned so the parsed list stays unchanged when restart replays the
				// level.
				foreach(IAction mvt in listObjects[index].listMvt)
				{
					script.listMvt.Add(mvt.clone());
				}
				
				bossIsActive = true;
				// The boss bonus timer restarts from zero with each boss, so the first drop comes
				// timeBossBonus seconds after it spawns.
				timeCurBossBonus = 0.0f;
			}
			else if(listObjects[index].type == "warning")
			{
				Instantiate(ConfigManager.Instance.GetPrefab("Warning"),new Vector3(Screen.width/2,Screen.height/2,-4),Quaternion.identity);
					
			}
		
			index++;
		}
	}
	
	/// <summary>
	/// Setting pause halts every FixedUpdate that checks it, here and in both generators.
	/// </summary>
	public void pauseGame(){
		pause = true ;
		pauseLayer.SetActiveRecursively(true);
		
		PluginScript.Instance.changeDefaultPub(0);
		PluginScript.Instance.showPub();
		
	}
	
	
	public void resumeGame(){
		pause = false ;
		pauseLayer.SetActiveRecursively(false);
		// The "resume" message goes to the HUD object and its parents.
		hudLayer.SendMessageUpwards("resume");
		
		PluginScript.Instance.hidePub();
		PluginScript.Instance.changeDefaultPub(1);
	}
	
	
}
