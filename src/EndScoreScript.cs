/*
 * Runs the end-of-level screen. Start wires four buttons and scales the panel; setScore is then
 * called with the result and plays the win or lose sound, records progress, stars and difficulty
 * in PlayerPrefs while mirroring each key through PluginScript, fills the text meshes, and sets
 * align. The next FixedUpdate uses align to center the visible buttons once. The button handlers
 * hide the ad, play a click, then restart, advance a level or load the menu scene.
 */
using UnityEngine;

public class EndScoreScript : MonoBehaviour {
	/// <summary>
	/// Set at the end of setScore and cleared after one layout pass in FixedUpdate.
	/// </summary>
	private bool align=false;
	
	public tk2dButton retry, upgrade, home, next;
	
	public GameObject nextBtn;
	
	/// <summary>
	/// Array order is the left-to-right order; only entries whose renderer is enabled take space in
	/// the layout.
	/// </summary>
	public GameObject[] listBtn=new GameObject[4];
	public tk2dTextMesh textTotalStars, timeTxt, nbStarTxt, scoreTxt, stageClear;
	public GameObject iconTotalStars;
	
	public AudioClip sndBtn;
	
	// Use this for initialization
	void Start () {
		retry.ButtonPressedEvent+=onRetry;
		upgrade.ButtonPressedEvent+=onUpgrade;
		home.ButtonPressedEvent+=onHome;
		next.ButtonPressedEvent+=onNext;
		
		ConfigManager.Instance.fixScale(transform);
	}
	
	/// <summary>
	/// time is in seconds; the win flag chooses sound, title, progress saving and whether the next
	/// button shows.
	/// </summary>
	public void setScore(bool win, int time, int nbStar, int score) {
		if (win)
			SoundManager.Instance.playSound(SoundType.Win);
		else
			SoundManager.Instance.playSound(SoundType.Lose);
		
		SoundManager.Instance.stopMusic(0);
		
		ManagerScript.Instance.increaseTime(time);
		
		if (ManagerScript.Instance.mode==GameType.Evolution && ManagerScript.Instance.level==1) {
			PlayerPrefs.SetInt("noFirstLaunch", 1);
			PluginScript.Instance.saveBoolForCloud("noFirstLaunch", true);
			
			ManagerScript.Instance.winSuccess(AchievementType.UnlockSurvival, 100);
		}
		
		if (ManagerScript.Instance.mode==GameType.Survival) {
			PluginScript.Instance.submitScore("com.renrivan.shooter.survivalscore", score);
		}
		
		if (win)
			stageClear.text=TextManager.GetText("Stage Clear");
		else
			stageClear.text=TextManager.GetText("Game Over");
		
		stageClear.Commit();
		
		if (win) {
			// levelMax rises by exactly one, and only when the following level exists and is past
			// the stored value; e.g. winning level 3 with stored 3 stores 4.
			int levelWin=PlayerPrefs.GetInt("levelMax", 1);
			
			if (ManagerScript.Instance.level+1 > levelWin && ManagerScript.Instance.level+1 <=ManagerScript.Instance.levelMax) {
				PlayerPrefs.SetInt("levelMax", levelWin+1);
				PluginScript.Instance.saveIntForCloud("levelMax", levelWin+1);
			}
			
			//save difficulty
			int levelSave, diffSave;
			// Winning the last level records the next difficulty under key "diff0"; any other
			// level records the current difficulty under its own number, and a stored value is
			// never lowered.
			if (ManagerScript.Instance.level==ManagerScript.Instance.levelMax) {
				levelSave=0;
				diffSave=ManagerScript.Instance.diff+1;
				} else {
				levelSave=ManagerScript.Instance.level;
				diffSave=ManagerScript.Instance.diff;
			}
			int diffLevel=PlayerPrefs.GetInt("diff"+levelSave, 0);
			if (diffSave >= diffLevel) {
				PlayerPrefs.SetInt("diff"+levelSave, diffSave);
				PluginScript.Instance.saveIntForCloud("diff"+levelSave, diffSave);
			}
			
			nextBtn.renderer.enabled=true;
			next.enabled=true;
			
			if (ManagerScript.Instance.level+1 <= ManagerScript.Instance.levelMax) {
				int lastMaxLevel=PlayerPrefs.GetInt("lastLevel", 0);
				
				// lastLevel advances by one only when the won level is past it, as in onNext.
				if (ManagerScript.Instance.level > lastMaxLevel) {
					PlayerPrefs.SetInt("lastLevel", lastMaxLevel+1);
					
					PluginScript.Instance.saveIntForCloud("lastLevel", lastMaxLevel+1);
				}
			}
			
			// Only the highest matching difficulty achievement is granted: diff 2 or more, else 1,
			// else 0.
			if (ManagerScript.Instance.level >= ManagerScript.Instance.levelMax) {
				if (ManagerScript.Instance.diff >= 2) {
					ManagerScript.Instance.winSuccess(AchievementType.FinishHard, 100);
				} else if (ManagerScript.Instance.diff >= 1) {
					ManagerScript.Instance.winSuccess(AchievementType.FinishMedium, 100);
				} else if (ManagerScript.Instance.diff >= 0) {
					ManagerScript.Instance.winSuccess(AchievementType.FinishEasy, 100);
				}
			}
			
			} else {
			nextBtn.renderer.enabled=false;
			next.enabled=false;
		}
		
		// E.g. 125 seconds shows as "02:05"; minutes are padded to two digits but not capped.
		int min=time/60;
		int sec=time%60;
		
		if (min<10)
			timeTxt.text="0"+min;
		else
			timeTxt.text=""+min;
		
		timeTxt.text+=":";
		
		if (sec<10)
			timeTxt.text+="0"+sec;
		else
			timeTxt.text+=""+sec;
		
		timeTxt.Commit();
		
		nbStarTxt.text=""+nbStar;
		nbStarTxt.Commit();
		
		// Per-level best uses key nbStar(level-1) and only rises, while the total below grows by
		// every result, win or lose.
		int diffStar=PlayerPrefs.GetInt("nbStar"+(ManagerScript.Instance.level-1),0);
		
		if (nbStar > diffStar) {
			PlayerPrefs.SetInt("nbStar"+(ManagerScript.Instance.level-1),nbStar);
			PluginScript.Instance.saveIntForCloud("nbStar"+(ManagerScript.Instance.level-1), nbStar);
		}
		
		nbStar+=PlayerPrefs.GetInt("nbStar", 0);
		PlayerPrefs.SetInt("nbStar", nbStar);
		PluginScript.Instance.saveIntForCloud("nbStar",nbStar);
		
		// Counts the digits of score. A score that is not positive counts as one digit.
		int width=score > 0 ? 0 : 1;
		if (score > 0) {
			
			for(int t=score;t > 0;) {
				width++;
				t/=10;
			}
		}
		
		scoreTxt.text="";
		
		// Pads to six digits: 4210 has width 4 and becomes "004210"; longer scores get no padding.
		for (int i=width; i < 6; i++)
			scoreTxt.text+="0";
		
		scoreTxt.text+=""+score;
		
		scoreTxt.Commit();
		
		// Overrides the win branch so the last level never offers a next button.
		if (ManagerScript.Instance.level >= ManagerScript.Instance.levelMax) {
			nextBtn.renderer.enabled=false;
			next.enabled=false;
		}
		
		PlayerPrefs.Save();
		
		//show ad
		PluginScript.Instance.showPub();
		
		textTotalStars.text=""+nbStar;
		textTotalStars.Commit();
		
		width=0;
		// The do-while counts at least one digit, so a total of 0 is one digit wide.
		do {
			nbStar/=10;
			width++;
		} while(nbStar > 0);
		
		Debug.Log("nbNumber:"+width);
		
		// Approximate glyph width per tier, used to center the star total and its icon as one
		// group.
		float twidth=22;
		if (ConfigManager.Instance.Mul==1) {
			twidth=18;
		} else if (ConfigManager.Instance.Mul==2) {
			twidth=28;
		}
		
		// Group width is digits plus 16·Mul; e.g. Mul 2, three digits, x scale 1 gives 168+32 =
		// 200, so the text starts at -100 and the icon lands at -100+168+16 = 84.
		float w=(width*twidth*ConfigManager.Instance.Mul*textTotalStars.transform.localScale.x+16*ConfigManager.Instance.Mul);
		
		float posX=-w/2;
		
		textTotalStars.transform.localPosition=new Vector3(posX, textTotalStars.transform.localPosition.y, textTotalStars.transform.localPosition.z);
		
		posX+=(width*twidth*ConfigManager.Instance.Mul*textTotalStars.transform.localScale.x+16*ConfigManager.Instance.Mul/2);
		
		iconTotalStars.transform.localPosition=new Vector3(posX, iconTotalStars.transform.localPosition.y, iconTotalStars.transform.localPosition.z);
		
		align=true;
	}
	
	void FixedUpdate() {
		if(align) {
			float gap=20;
			
			float mSize=0;
			float posX=0;
			
			bool first=true;
			// mSize sums the visible buttons' collider widths plus gaps of 20·Mul between them.
			foreach(GameObject go in listBtn) {
				if(go.renderer.enabled) {
					if(! first)
						mSize+=gap*ConfigManager.Instance.Mul;
					
					BoxCollider bc=go.GetComponent<BoxCollider>();
					mSize+=bc.bounds.size.x;
				}
				first=false;
			}
			
			// E.g. two visible 100-wide buttons at Mul 1 give mSize 220; on a 640 screen centers
			// land at 260 and 380.
			posX=(Screen.width-mSize)/2;
			
			foreach(GameObject go in listBtn) {
				if(go.renderer.enabled) {
					BoxCollider bc=go.GetComponent<BoxCollider>();
					posX+=bc.bounds.size.x/2;
					go.transform.position=new Vector3(posX, go.transform.position.y, go.transform.position.z);
					posX+=bc.bounds.size.x/2+gap*ConfigManager.Instance.Mul;
				}
			}
			
			align=false;
		}
	}
	
	private void onRetry(tk2dButton btn) {
		PluginScript.Instance.hidePub();
		
		SoundManager.Instance.playSound(SoundType.Btn);
		
		// Retry stores the replayed level minus one as lastLevel before restarting.
		PlayerPrefs.SetInt("lastLevel", ManagerScript.Instance.level-1);
		PluginScript.Instance.saveIntForCloud("lastLevel", ManagerScript.Instance.level-1);
		
		GameManagerScript.Instance.restart();
	}
	
	private void onUpgrade(tk2dButton btn) {
		PluginScript.Instance.track("game/upgrade");
		
		PluginScript.Instance.hidePub();
		
		SoundManager.Instance.stopMusic(0);
		SoundManager.Instance.playSound(SoundType.Btn);
		
		// The menu to open is stored before the scene load so the menu scene can read it.
		ManagerScript.Instance.menu=MenuType.UpgradeMenu;
		TransManager.Instance.LoadScene("MenuScene", true);
	}
	
	private void onHome(tk2dButton btn) {
		PluginScript.Instance.track("game/home");
		
		PluginScript.Instance.hidePub();
		
		SoundManager.Instance.stopMusic(0);
		SoundManager.Instance.playSound(SoundType.Btn);
		
		ManagerScript.Instance.menu=MenuType.MainMenu;
		TransManager.Instance.LoadScene("MenuScene", true);
	}
	
	private void onNext(tk2dButton btn) {
		PluginScript.Instance.hidePub();
		
		SoundManager.Instance.playSound(SoundType.Btn);
		
		int lastMaxLevel=PlayerPrefs.GetInt("lastLevel", 0);
		
		if (ManagerScript.Instance.level > lastMaxLevel) {
			PlayerPrefs.SetInt("lastLevel", lastMaxLevel+1);
			
			PluginScript.Instance.saveIntForCloud("lastLevel", lastMaxLevel+1);
		}
		
		// lastLevel is updated before the level change.
		GameManagerScript.Instance.nextLevel(true);
	}
}
