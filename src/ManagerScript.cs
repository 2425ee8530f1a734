/*
 * Holds game-wide state in a single object that survives scene loads: the chosen menu, mode, level
 * and difficulty, plus lifetime counters and 19 achievement flags mirrored in PlayerPrefs. Each
 * counter method adds to its total and stores it locally and through PluginScript for the cloud.
 * It then passes any threshold reached to winSuccess, which unlocks an achievement once and saves.
 * Cloud updates arrive as key/value strings and are written straight into PlayerPrefs.
 */
using UnityEngine;

[System.Serializable]
public class SaveDefine{
	public bool noFirstLaunch;
	public int levelMax;
	public int nbStar;
	public bool TutoUp;
	public int[] diff=new int[10];
	public int[] up=new int[10];
}

public class ManagerScript:MonoBehaviour {
	public bool saveUserDefine;
	public SaveDefine save;
	public int levelMax=10;
	public int level, diff;
	public MenuType menu;
	public GameType mode;
	public int nbStars;
	
	private int nbAchievementsUnlocked;
	private int nbEnemiesKilled;
	private int totalScore;
	private int totalStars;
	private int timePlayed;
	
	public string[] listAchievements=new string[19];
	private bool[] listAchievementsUnlocked=new bool[19];
	private static ManagerScript instance=null;
  	public static ManagerScript Instance { get { return instance; } } 
  
  	/// <summary>
  	/// The first instance wins and survives scene loads. Any later copy removes itself and its
  	/// GameObject before touching PlayerPrefs.
  	/// </summary>
  	void Awake(){
    	if (instance != null && instance != this){ 
     		Destroy(this); 
			Destroy(this.gameObject);
      		return; 
    	}
    	instance = this; 
    	DontDestroyOnLoad(instance); 
		if(saveUserDefine){
			PlayerPrefs.SetInt("noFirstLaunch",save.noFirstLaunch?1:0);
			PlayerPrefs.SetInt("levelMax",save.levelMax);
			for(int i=0;i<10;++i){
				PlayerPrefs.SetInt("diff"+i,save.diff[i]);	
			}
			PlayerPrefs.SetInt("nbStar",save.nbStar);
			PlayerPrefs.SetInt("TutoUp",save.TutoUp?1:0);
			for(int i=0;i<10;++i){
				PlayerPrefs.SetInt("up"+i,save.up[i]);	
			}
		}
		// Rebuilds the unlocked flags and their count from keys ach0 to ach18, where a value of 1
		// means unlocked.
		for(int i=0;i<19;++i){
			listAchievementsUnlocked[i]=PlayerPrefs.GetInt("ach"+i,0)==1;
			if(listAchievementsUnlocked[i]){
				nbAchievementsUnlocked++;	
			}
		}
		nbEnemiesKilled=PlayerPrefs.GetInt("nbEnemiesKilled",0);
		totalScore=PlayerPrefs.GetInt("totalScore",0);
		totalStars=PlayerPrefs.GetInt("totalStars",0);
		timePlayed=PlayerPrefs.GetInt("timePlayed",0);
  	}
	public void Start(){
		PluginScript.Instance.track("/home");
		// Subscribing before initCloud lets changes raised during cloud start-up reach
		// onCloudChange.
		PluginScript.Instance.CloudChange+=onCloudChange;
		PluginScript.Instance.initCloud();
		// pub is true unless noPub is stored as 1.
		PluginScript.Instance.pub=PlayerPrefs.GetInt("noPub",0)==0;
	}
	/// <summary>
	/// Expects "key/value" with an integer value. For example, "totalScore/1500" stores 1500 under
	/// totalScore. A value that is not an integer makes int.Parse throw.
	/// </summary>
	public void onCloudChange(string keyvalue){
		string[] tab=keyvalue.Split('/');
		PlayerPrefs.SetInt(tab[0],int.Parse(tab[1]));
	}
	public void winSuccess(AchievementType ach,int percent){
		// An achievement that is already unlocked returns at once, so repeated threshold hits do
		// nothing and each achievement is submitted only once.
		if(!listAchievementsUnlocked[(int)ach]){
			PluginScript.Instance.submitAchievement(listAchievements[(int)ach],percent);
			PlayerPrefs.SetInt("ach"+(int)ach,1);
			PluginScript.Instance.saveIntForCloud("ach"+(int)ach,1);
			listAchievementsUnlocked[(int)ach]=true;
			nbAchievementsUnlocked++;
			// Reaching 18 unlocks AllSuccess too; the check sits inside the first-unlock branch, so
			// it runs only once per new unlock.
			if(nbAchievementsUnlocked>=18){//all achievements
				PluginScript.Instance.submitAchievement(listAchievements[(int)AchievementType.AllSuccess],100);
				PlayerPrefs.SetInt("ach"+(int)AchievementType.AllSuccess,1);
				PluginScript.Instance.saveIntForCloud("ach"+(int)AchievementType.AllSuccess,1);
				listAchievementsUnlocked[(int)AchievementType.AllSuccess]=true;
				nbAchievementsUnlocked++;
			}
			PlayerPrefs.Save();
		}
	}
	public void killEnemy(){
		nbEnemiesKilled++;
		PlayerPrefs.SetInt("nbEnemiesKilled",nbEnemiesKilled);
		PluginScript.Instance.saveIntForCloud("nbEnemiesKilled",nbEnemiesKilled);
		// Only the highest tier reached is tried. Since the count grows by one per call, each
		// lower tier was tried on the kill that first reached it.
		if(nbEnemiesKilled>=5000){
			this.winSuccess(AchievementType.DestroyEnemy4,100);	
		}
		else if(nbEnemiesKilled>=2000){
			this.winSuccess(AchievementType.DestroyEnemy3,100);	
		}
		else if(nbEnemiesKilled>=1000){
			this.winSuccess(AchievementType.DestroyEnemy2,100);	
		}
		else if(nbEnemiesKilled>=100){
			this.winSuccess(AchievementType.DestroyEnemy1,100);	
		}
		else{
			// Below 100 kills nothing unlocks, so the counter is saved here.
			PlayerPrefs.Save();
		}
	}
	public void increaseTotalScore(int score){
		totalScore+=score;
		PlayerPrefs.SetInt("totalScore",totalScore);
		PluginScript.Instance.saveIntForCloud("totalScore",totalScore);
		// Every tier reached is checked, so one big score crossing two tiers unlocks both.
		if(totalScore>=2000000){
			this.winSuccess(AchievementType.GetTotalScore4,100);	
		}
		if(totalScore>=200000){
			this.winSuccess(AchievementType.GetTotalScore3,100);	
		}
		if(totalScore>=20000){
			this.winSuccess(AchievementType.GetTotalScore2,100);	
		}
		if(totalScore>=2000){
			this.winSuccess(AchievementType.GetTotalScore1,100);	
		}
		else{
			PlayerPrefs.Save();
		}
	}
	public void increaseTotalStars(int nbStars){
		totalStars+=nbStars;
		PlayerPrefs.SetInt("totalStars",totalStars);
		PluginScript.Instance.saveIntForCloud("totalStars",totalStars);
		// Unlike the score, stars try only the highest tier reached on each call.
		if(totalStars>=2000000){
			this.winSuccess(AchievementType.CollectStars4,100);	
		}
		else if(totalStars>=200000){
			this.winSuccess(AchievementType.CollectStars3,100);	
		}
		else if(totalStars>=20000){
			this.winSuccess(AchievementType.CollectStars2,100);	
		}
		else if(totalStars>=2000){
			this.winSuccess(AchievementType.CollectStars1,100);	
		}
		else{
			PlayerPrefs.Save();
		}
	}
	public void increaseTime(int time){
		timePlayed+=time;
		PlayerPrefs.SetInt("timePlayed",timePlayed);
		PluginScript.Instance.saveIntForCloud("timePlayed",timePlayed);
		// The threshold is 20 hours of play, 72000 s.
		if(timePlayed>=60*60*20){
			this.winSuccess(AchievementType.TimePlayed,100);	
		}
		else{
			PlayerPrefs.Save();
		}
	}
	
}
