/*
 * Coordinates the menu scene. It holds the panels and tracks which one is current. It switches
 * panels by sending goOut or goOutUp to the old one and goIn or goInDown to the new one through
 * SendMessageUpwards. It also slides the title and forwards popup calls and answers between
 * PopupScript and the current panel. On cloud sync it updates the pub flag and broadcasts
 * refreshData.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {
	public GameObject optionsMenu;
	public GameObject mainMenu;
	public GameObject selectLevel;
	public GameObject upgradeMenu;
	public GameObject drarevioStore;
	public PopupScript popup;
	public GameObject menuCurrent;
	public AudioClip sndBtn;
	
	private LinearAction action;
	private bool isMoving;
	public GameObject title;
	
	public void Awake(){
		// ManagerScript.Instance must already exist when this runs. Its menu field picks which
		// panel starts on screen, placed without animation.
		switch(ManagerScript.Instance.menu){
			case MenuType.MainMenu:
				menuCurrent=mainMenu;
				menuCurrent.SendMessageUpwards("tpIn");
			break;
			case MenuType.UpgradeMenu:
				mainMenu.SendMessageUpwards("tpOut");
				menuCurrent=upgradeMenu;
				menuCurrent.SendMessageUpwards("tpIn");
				// Puts the title at the raised position that goOutTitle slides to, matching the
				// upgrade menu being shown first.
				title.transform.localPosition=new Vector2(0,Screen.height/2);
			break;
			default:
				menuCurrent=mainMenu;
				menuCurrent.SendMessageUpwards("tpIn");
			break;
		}
		isMoving=false;
		action=new LinearAction();
		action.endPos=new Vector2(Screen.width,0);
		
		ConfigManager.Instance.fixScale(this.transform);
	}
	private void Start(){
		PluginScript.Instance.CloudFinish+=onCloudFinish;
		tk2dCameraAnchor anchor=this.GetComponent<tk2dCameraAnchor>();
		anchor.tk2dCamera=Camera.main.GetComponent<tk2dCamera>();
	}
	public void onCloudFinish(){
		bool newVal=PlayerPrefs.GetInt("noPub",0)==1;
		// The pub is hidden only if noPub has just become 1 while pub was still on.
		if(newVal && PluginScript.Instance.pub){
			PluginScript.Instance.hidePub();	
		}
		PluginScript.Instance.pub=!newVal;
		// Lets panels such as MainMenuScript re-read PlayerPrefs values that cloud sync changed.
		this.BroadcastMessage("refreshData");
	}
	private void OnDestroy(){
		// Removes the handler added in Start, so PluginScript does not call into a destroyed menu.
		PluginScript.Instance.CloudFinish-=onCloudFinish;	
	}
	
	public void playSndBtn(){
		SoundManager.Instance.playSound(SoundType.Btn);
	}
	
	public void goMainMenu(){
		menuCurrent.SendMessageUpwards("goOut");
		menuCurrent=mainMenu;
		menuCurrent.SendMessageUpwards("goIn");
	}
	public void goMainMenuWithTitle(){
		menuCurrent.SendMessageUpwards("goOut");
		menuCurrent=mainMenu;
		menuCurrent.SendMessageUpwards("goInDown");
		goInTitle();
	}
	public void goOptionsMenu(){
		menuCurrent.SendMessageUpwards("goOut");
		menuCurrent=optionsMenu;
		menuCurrent.SendMessageUpwards("goIn");
	}
	public void goSelectLevel(){
		menuCurrent.SendMessageUpwards("goOutUp");
		menuCurrent=selectLevel;
		menuCurrent.SendMessageUpwards("goIn");
	}
	/// <summary>
	/// State 0 leaves upward and raises the title. State 1 leaves sideways and drops the upgrade
	/// menu in from the top. Any other value does nothing.
	/// </summary>
	public void goUpgradeMenu(int state){
		if(state==0){
			menuCurrent.SendMessageUpwards("goOutUp");
			menuCurrent=upgradeMenu;
			menuCurrent.SendMessageUpwards("goIn");
			goOutTitle();
		}else if(state==1){
			menuCurrent.SendMessageUpwards("goOut");
			menuCurrent=upgradeMenu;
			menuCurrent.SendMessageUpwards("goInDown");
		}
	}
	public void goDrarevioStore(){
		menuCurrent.SendMessageUpwards("goOutUp");
		menuCurrent=drarevioStore;
		menuCurrent.SendMessageUpwards("goIn");
	}
	
	public void goOutTitle(){
		isMoving=true;
		action.endPos=new Vector2(0,Screen.height/2);
		action.init(new Vector2(0,0));
	}
	public void goInTitle(){
		isMoving=true;
		action.endPos=new Vector2(0,0);
		action.init(new Vector2(0,Screen.height/2));
	}
	public void showPopup(string title,string text, bool yesNo=false, string txtYes="",string txtNo="",bool noHide=false){
		popup.showPopup(title,text,yesNo,txtYes,txtNo,noHide);
	}
	public void showAnimTuto(int idAnimTuto=-1,int levelAnimTuto=-1, int priceItem=0){
		popup.showAnimTuto(idAnimTuto,levelAnimTuto,priceItem);
	}
	public bool popupIsVisible(){
		return popup.isVisible();
	}
	public void sendResponsePopup(bool response){
		// Panels without an onPopup method ignore the answer instead of raising an error.
		menuCurrent.SendMessageUpwards("onPopup",response,SendMessageOptions.DontRequireReceiver);	
	}
	
	public void FixedUpdate(){
		if(isMoving){
			Vector2 v=action.move(500f*ConfigManager.Instance.MulScale.y*Time.fixedDeltaTime);
			title.transform.localPosition=v;
			if(action.isFinished()){
				isMoving=false;
			}
		}
	}
}
