/*
 * Runs the main menu panel. It wires its buttons to tracking, sound and navigation through
 * MenuScript, and it slides itself on and off screen with a LinearAction that FixedUpdate steps.
 * Buttons stay disabled while the panel moves or a popup is open. The PlayerPrefs flag
 * noFirstLaunch decides what Evolution and Survival do and whether the Survival lock is drawn.
 * Popup answers come back through onPopup. Two fixed steps after Start, the bottom button row is
 * centred once.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuScript : MonoBehaviour {
	
	public GameObject menu;
	private MenuScript menuScript;
	public LinearAction action;
	private bool isMoving;
	private bool isIn;
	private bool noFirstLaunch;
	public GameObject btnOptions;
	public GameObject btnFacebook, btnShare;
	public GameObject btnEvolution, btnSurvival;
	public GameObject btnMoreGames, btnNews;
	public GameObject btnOpenFeint, btnGameCenter;
	public GameObject lockSurvie;
	public tk2dTextMesh textSurvival;
	
	/// <summary>
	/// Countdown for the one-off button layout. At -1 nothing happens. Start sets it to 1, the
	/// first FixedUpdate drops it to 0, the second lays out the row and leaves it at -1.
	/// </summary>
	private int align=-1;
	
	public void Awake(){
		isQuitting=false;
		menuScript=menu.GetComponent<MenuScript>();
		isMoving=false;
		action=new LinearAction();
		action.endPos=new Vector2(Screen.width,0);
		btnOptions.GetComponent<tk2dButton>().ButtonPressedEvent+=onOptions;
		btnFacebook.GetComponent<tk2dButton>().ButtonPressedEvent+=onFacebook;
		btnShare.GetComponent<tk2dButton>().ButtonPressedEvent+=onShare;
		btnEvolution.GetComponent<tk2dButton>().ButtonPressedEvent+=onEvolution;
		btnSurvival.GetComponent<tk2dButton>().ButtonPressedEvent+=onSurvival;
		btnMoreGames.GetComponent<tk2dButton>().ButtonPressedEvent+=onMoreGames;
		btnNews.GetComponent<tk2dButton>().ButtonPressedEvent+=onNews;
		btnGameCenter.renderer.enabled=false;
		btnOpenFeint.renderer.enabled=false;
		// A missing key reads as 0, so a fresh install counts as a first launch.
		noFirstLaunch= (PlayerPrefs.GetInt("noFirstLaunch",0) == 1);
	}
	/// <summary>
	/// Re-reads the flag because cloud sync can rewrite PlayerPrefs keys after Awake.
	/// MenuScript.onCloudFinish broadcasts refreshData to its children.
	/// </summary>
	public void refreshData(){
		noFirstLaunch= (PlayerPrefs.GetInt("noFirstLaunch",0) == 1);
		if(!noFirstLaunch){
			lockSurvie.renderer.enabled=true;	
		}
		else{
			lockSurvie.renderer.enabled=false;	
		}
	}
	public void Start(){
		if(!noFirstLaunch){
			lockSurvie.renderer.enabled=true;	
		}
		else{
			lockSurvie.renderer.enabled=false;	
		}
		align=1;
		PluginScript.Instance.showPromo();
	}
	public void onOptions(tk2dButton btn){
		PluginScript.Instance.track("/menu/options");
		menuScript.playSndBtn();
		menuScript.goOptionsMenu();
	}
	public void onFacebook(tk2dButton btn){
		PluginScript.Instance.track("/menu/facebook");
		menuScript.playSndBtn();
		Application.OpenURL("http://www.facebook.com/RenriVan");
	}
	public void onShare(tk2dButton btn){
		PluginScript.Instance.track("/menu/share");
		menuScript.playSndBtn();
		string title=TextManager.GetText("Share the game");
		PluginScript.Instance.share(title);
	}
	
	public void onEvolution(tk2dButton btn){
		PluginScript.Instance.track("/menu/evolution");
		menuScript.playSndBtn();
		// On first launch Evolution goes straight into level 1 at difficulty 0. Afterwards it
		// opens the upgrade menu, and the title slides out.
		if(!noFirstLaunch){
			ManagerScript.Instance.mode=GameType.Evolution;
			ManagerScript.Instance.level=1;
			ManagerScript.Instance.diff=0;
			TransManager.Instance.LoadScene ("LoadingScene",true);	
		}
		else{
			menuScript.goUpgradeMenu(0);
		}
	}
	public void onSurvival(tk2dButton btn){
		menuScript.playSndBtn();
		if(!noFirstLaunch){
			// The buttons stay disabled until the popup answer reaches onPopup.
			menuScript.showPopup(TextManager.GetText("Tutorial"),TextManager.GetText("TutoSurvival"),false,string.Empty,string.Empty,false);	
			this.disableBtn();
		}
		else{
			PluginScript.Instance.track("/menu/survival");
			ManagerScript.Instance.mode=GameType.Survival;
			ManagerScript.Instance.level=1;
			ManagerScript.Instance.diff=0;
			TransManager.Instance.LoadScene ("LoadingScene",true);
		}
	}
	/// <summary>
	/// MenuScript.sendResponsePopup calls this for every popup over this menu. Only the quit prompt
	/// from Update sets isQuitting, so other popups just re-enable the buttons.
	/// </summary>
	void onPopup(bool response){
		this.enableBtn();
		if(isQuitting){
			if(response){
				Application.Quit();	
			}
			else{
				
			}
			isQuitting=false;
		}
	}
	public void onMoreGames(tk2dButton btn){
		PluginScript.Instance.track("/menu/moregames");
		menuScript.playSndBtn();
		PluginScript.Instance.showMoreGames();
	}
	public void onNews(tk2dButton btn){
		PluginScript.Instance.track("/menu/news");
		menuScript.playSndBtn();
		PluginScript.Instance.showNews();
		
	}
	public void onOpenFeint(tk2dButton btn){
		menuScript.playSndBtn();
	}
	public void onGameCenter(tk2dButton btn){
		PluginScript.Instance.track("/menu/gamecenter");
		menuScript.playSndBtn();
		PluginScript.Instance.showLeaderboardAchievements();
	}
	/// <summary>
	/// Slides in from one screen width to the left. FixedUpdate re-enables the buttons when the
	/// move ends, not this method.
	/// </summary>
	public void goIn(){
		isIn=true;
		isMoving=true;
		action.endPos=new Vector2(0,0);
		action.init(new Vector2(-Screen.width,0));
	}
	public void goOut(){
		this.disableBtn();
		isIn=false;
		isMoving=true;
		action.endPos=new Vector2(-Screen.width,0);
		action.init(new Vector2(0,0));
	}
	public void goOutUp(){
		this.disableBtn();
		isIn=false;
		isMoving=true;
		action.endPos=new Vector2(0,Screen.height);
		action.init(new Vector2(0,0));
	}
	public void goInDown(){
		isIn=true;
		isMoving=true;
		action.endPos=new Vector2(0,0);
		action.init(new Vector2(0,Screen.height));
	}
	/// <summary>
	/// Places the panel instantly with no animation. MenuScript.Awake uses this to set the starting
	/// menu.
	/// </summary>
	public void tpOut(){
		isIn=false;
		this.transform.localPosition=new Vector2(0,Screen.height);	
	}
	public void tpIn(){
		isIn=true;
		this.transform.localPosition=new Vector2(0,0);		
	}
	public void disableBtn(){
		tk2dButton[] listBtn=this.gameObject.GetComponentsInChildren<tk2dButton>();
		foreach(tk2dButton btn in listBtn){
			btn.enabled=false;		
		}
	}
	public void enableBtn(){
		tk2dButton[] listBtn=this.gameObject.GetComponentsInChildren<tk2dButton>();
		foreach(tk2dButton btn in listBtn){
			btn.enabled=true;		
		}
	}
	
	private bool isQuitting;
	public void FixedUpdate(){
		if(isMoving){
			Vector2 v=action.move(500f*ConfigManager.Instance.MulScale.y*Time.fixedDeltaTime);
			this.transform.localPosition=v;
			if(action.isFinished()){
				isMoving=false;
				// Only a move that ends on screen turns the buttons back on. A move that ends off
				// screen leaves them disabled.
				if(isIn)this.enableBtn();
			}
		}
		if(align>=0){
			if(align==0){
				float gap=10f;
				float totalX=0;
				float xLeft=0;
				bool first=true;
				List<GameObject> listBtn=new List<GameObject>();
				// Awake hides the Game Center and OpenFeint buttons, so they join the row only if
				// something re-enables their renderers.
				if(btnGameCenter.renderer.enabled)listBtn.Add(btnGameCenter);
				if(btnOpenFeint.renderer.enabled)listBtn.Add(btnOpenFeint);
				listBtn.Add(btnNews);
				listBtn.Add(btnOptions);
				listBtn.Add(btnShare);
				listBtn.Add(btnFacebook);
				// The first pass sums the collider widths of visible buttons plus a scaled gap
				// between each pair. For example, widths 100 and 60 with gap 10 and Mul 1 give
				// 170.
				foreach(GameObject btn in listBtn){
					if(btn.renderer.enabled){
						if(!first){ totalX+=gap*ConfigManager.Instance.Mul;}
						BoxCollider bc=btn.GetComponent<BoxCollider>();
						totalX+=bc.size.x;
						first=false;	
					}	
				}
				first=true;
				xLeft=-totalX/2;
				// The second pass starts at -total/2 and puts each centre half a width in. In the
				// example, the centres land at -35 and 55, so the row spans -85 to 85.
				foreach(GameObject btn in listBtn){
					if(btn.renderer.enabled){
						BoxCollider bc=btn.GetComponent<BoxCollider>();
						xLeft+=bc.size.x/2;
						btn.transform.localPosition=new Vector3(xLeft,btn.transform.localPosition.y,btn.transform.localPosition.z);
						xLeft+=bc.size.x/2+gap*ConfigManager.Instance.Mul;
						first=false;	
						
					}
					
				}
			}
			align--;
		}
	}
	public void Update(){
		// Escape opens the quit prompt only when the panel is on screen, not sliding, and no popup
		// is showing, so repeated presses cannot stack prompts.
		if(!isMoving && !menuScript.popupIsVisible() && isIn && Input.GetKeyDown(KeyCode.Escape)){
			isQuitting=true;
			menuScript.showPopup(TextManager.GetText("QuitGame"),string.Empty,true,TextManager.GetText("Yes"),TextManager.GetText("No"),true);
			this.disableBtn();
		}
	}
	}
