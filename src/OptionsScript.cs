/*
 * Runs the options panel: toggles for sound, vibration and move, plus a back button to the main
 * menu. Sound and vibration live in ConfigManager. Move lives in PlayerPrefs and the cloud, and
 * its checkmark renderer holds the current state. The panel slides in from the right and keeps its
 * buttons disabled while moving or while a tutorial popup is open.
 */
using UnityEngine;

public class OptionsScript : MonoBehaviour {
	public GameObject menu;
	private MenuScript menuScript;
	public LinearAction action;
	private bool isMoving;
	private bool isIn;
	public GameObject btnSound,btnVibration,btnMove;
	public GameObject btnBack;
	public GameObject checkSound,checkVibration,checkMove;
	
	void Start () {
		menuScript=menu.GetComponent<MenuScript>();
		btnSound.GetComponent<tk2dButton>().ButtonPressedEvent+=onSound;
		btnVibration.GetComponent<tk2dButton>().ButtonPressedEvent+=onVibration;
		btnMove.GetComponent<tk2dButton>().ButtonPressedEvent+=onMove;
		btnBack.GetComponent<tk2dButton>().ButtonPressedEvent+=onBack;
		checkSound.renderer.enabled=ConfigManager.Instance.Sound;
		checkVibration.renderer.enabled=ConfigManager.Instance.Vibration;
		// A missing key reads as 0, so move starts unchecked.
		checkMove.renderer.enabled= (PlayerPrefs.GetInt("move") == 1);
	}
	void onPopup(bool response){
		this.enableBtn();
	}
	void onSound(tk2dButton btn){
		ConfigManager.Instance.Sound=!ConfigManager.Instance.Sound;
		checkSound.renderer.enabled=ConfigManager.Instance.Sound;
		menuScript.playSndBtn();
	}
	void onVibration(tk2dButton btn){
		menuScript.playSndBtn();
		ConfigManager.Instance.Vibration=!ConfigManager.Instance.Vibration;
		checkVibration.renderer.enabled=ConfigManager.Instance.Vibration;
	}
	void onMove(tk2dButton btn){
		menuScript.playSndBtn();
		// The checkmark's visibility is the setting itself, so it is flipped first and then
		// stored.
		checkMove.renderer.enabled=!checkMove.renderer.enabled;
		PlayerPrefs.SetInt("move",checkMove.renderer.enabled?1:0);
		PluginScript.Instance.saveBoolForCloud("move",checkMove.renderer.enabled);
		PlayerPrefs.Save();
		if(checkMove.renderer.enabled){
			menuScript.showPopup(TextManager.GetText("Tutorial"),TextManager.GetText("TutoMoveTarget"),false,string.Empty,string.Empty,false);	
		}
		else{
			menuScript.showPopup(TextManager.GetText("Tutorial"),TextManager.GetText("TutoNoMoveTarget"),false,string.Empty,string.Empty,false);	
		}
		// The buttons stay off until onPopup answers.
		this.disableBtn();
	}
	void onBack(tk2dButton btn){
		PluginScript.Instance.track("/menu/mainmenu");
		menuScript.playSndBtn();
		menuScript.goMainMenu();
	}
	
	public void Awake(){
		isMoving=false;
		action=new LinearAction();
		action.endPos=new Vector2(Screen.width,0);
	}
	/// <summary>
	/// Enters from one screen width to the right. FixedUpdate re-enables the buttons on arrival.
	/// </summary>
	public void goIn(){
		isIn=true;
		isMoving=true;
		action.endPos=new Vector2(0,0);
		action.init(new Vector2(Screen.width,0));
	}
	public void goOut(){
		// The pub is hidden as the panel leaves and shown again only after it has fully arrived.
		PluginScript.Instance.hidePub();
		this.disableBtn();
		isIn=false;
		isMoving=true;
		action.endPos=new Vector2(Screen.width,0);
		action.init(new Vector2(0,0));
	}
	public void FixedUpdate(){
		if(isMoving){
			// Uses the horizontal scale multiplier because this panel slides sideways.
			Vector2 v=action.move(500f*Time.fixedDeltaTime*ConfigManager.Instance.MulScale.x);
			this.transform.localPosition=v;
			if(action.isFinished()){
				isMoving=false;
				if(isIn){
					this.enableBtn();
					PluginScript.Instance.showPub();	
				}
			}
		}
	}
	public void Update(){
		if(!isMoving && !menuScript.popupIsVisible() && isIn && Input.GetKeyDown(KeyCode.Escape)){
			// Escape acts like Back when the panel is idle and on screen. onBack ignores its
			// button argument.
			this.onBack(null);
		}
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
}
