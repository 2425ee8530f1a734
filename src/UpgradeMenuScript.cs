/*
 * Runs an upgrade menu of ten parallel rows (button, level, price, icon, title), each showing its
 * stored level and its next price from puis. Star totals and levels are kept in PlayerPrefs as
 * "nbStar" and "up"+i and are also saved through PluginScript. onUpgrade opens a confirmation
 * popup for an affordable row, and on a yes onPopup spends the stars, raises the level and
 * recolors all rows. The panel slides via a LinearAction stepped in FixedUpdate, or is placed
 * instantly by tpIn and tpOut.
 */
using UnityEngine;

public class UpgradeMenuScript : MonoBehaviour {

	/// <summary>
	/// Row i of every list belongs to the same upgrade, so all five arrays must hold ten entries in
	/// matching order.
	/// </summary>
	public tk2dButton[] listUp = new tk2dButton[10];
	public tk2dTextMesh[] listLevel = new tk2dTextMesh[10];
	public tk2dTextMesh[] listPrice = new tk2dTextMesh[10];
	public tk2dSprite[] listIcon = new tk2dSprite[10];
	public tk2dTextMesh[] listUpTitle = new tk2dTextMesh[10];
	
	public tk2dButton backBtn;
	public tk2dButton nextBtn;
	public tk2dButton drarevioBtn;
	public tk2dButton helpBtn;
	
	public PriceUpgradeInfoScript puis;
	
	/// <summary>
	/// Help display state is -1 idle, 0 fading in, 1 holding and 2 fading out; timeHelp counts the
	/// time spent in the current state.
	/// </summary>
	private int stateHelp = -1;
	private float timeHelp = 0;
	
	private float timeFadeHelp = 0.5f;
	private float timeShowHelp = 5f;
	
	public tk2dTextMesh nbStarTxt;
	
	private int nbStar;
	
	/// <summary>
	/// Mirrors PlayerPrefs "up"+i; a value equal to the price list's count means the upgrade is
	/// maxed.
	/// </summary>
	private int[] levelUp = new int[10];
	
	
	public MenuScript menuScript;
	
	private LinearAction action;
	private bool isMoving;
	private bool isIn;
	
	private bool tuto;
	private bool noMoney;
	
	/// <summary>
	/// Set by onUpgrade and read by onPopup to know which upgrade the popup is confirming.
	/// </summary>
	private int currentUp;
	
	/// <summary>
	/// Set by tpIn and read only in Start, so it takes effect only when tpIn runs before this
	/// component's Start.
	/// </summary>
	private bool isTP;
	// Use this for initialization
	void Start () {
		
		stateHelp = -1;
		
	
		nbStar = PlayerPrefs.GetInt("nbStar",0);
		nbStarTxt.text = "X "+nbStar;
		nbStarTxt.Commit();
		
		for (int i=0; i<10; ++i){
			listUp[i].ButtonPressedEvent += onUpgrade;
			// A missing key reads as level 0, so a new player sees every upgrade at its first
			// price.
			levelUp[i] = PlayerPrefs.GetInt("up"+i, 0);
			if (levelUp[i] < puis.listPriceValueAndroid[i].price.Count){
				listLevel[i].text = TextManager.GetText("Lvl")+" "+levelUp[i];
				listLevel[i].Commit();
				
				listPrice[i].text = ""+puis.listPriceValueAndroid[i].price[levelUp[i]];
				listPrice[i].Commit();
				
				// A gray icon marks an upgrade whose next price exceeds the stars held; enableBtn
				// disables its button later.
				if (nbStar < puis.listPriceValueAndroid[i].price[levelUp[i]]){
					listIcon[i].color = Color.gray;
				}else{
					listIcon[i].color = Color.white;
				}
			}else{
				listLevel[i].text = TextManager.GetText("Max");
				listLevel[i].Commit();
				listPrice[i].text = "";
				listPrice[i].Commit();
				// Only maxed rows lose their button here, since no price exists past the end of
				// the list.
				listUp[i].enabled = false;
			}
		}
		
		backBtn.ButtonPressedEvent+=onBack;
		nextBtn.ButtonPressedEvent+=onNext;
		helpBtn.ButtonPressedEvent+=onHelp;
		
		tuto = PlayerPrefs.GetInt("TutoUp",0) == 0;
		
		isMoving = false;
		isIn = false;
		action = new LinearAction();
		
		// After tpIn no slide finishes, so this does the work FixedUpdate would otherwise do at
		// the end of a move in.
		if (isTP){
			if (tuto){
				menuScript.showPopup(TextManager.GetText("Tutorial"),TextManager.GetText("TutoUp"),false,"","",false);
				disableBtn();
			}else{
				enableBtn();
			}
			isTP = false;
		}
		
		// Kept hidden and disabled; enableBtn turns it off again after its blanket enable.
		drarevioBtn.enabled = false;
		drarevioBtn.renderer.enabled = false;
		
		Debug.Log("Start");
	}
	
	private void refreshData(){
		nbStar = PlayerPrefs.GetInt("nbStar",0);
		nbStarTxt.text = "X "+nbStar;
		nbStarTxt.Commit();
		
		// This method reads listPriceValue, while every other path reads listPriceValueAndroid.
		for (int i=0; i<10; ++i){
			levelUp[i] = PlayerPrefs.GetInt("up"+i, 0);
			if (levelUp[i] < puis.listPriceValue[i].price.Count){
				listLevel[i].text = TextManager.GetText("Lvl")+" "+levelUp[i];
				listLevel[i].Commit();
				
				listPrice[i].text = ""+puis.listPriceValue[i].price[levelUp[i]];
				listPrice[i].Commit();
				
				if (nbStar < puis.listPriceValue[i].price[levelUp[i]]){
					listIcon[i].color = Color.gray;
				}else{
					listIcon[i].color = Color.white;
				}
			}else{
				listLevel[i].text = TextManager.GetText("Max");
				listLevel[i].Commit();
				listPrice[i].text = "";
				listPrice[i].Commit();
				listUp[i].enabled = false;
			}
		}
		
		tuto = PlayerPrefs.GetInt("TutoUp",0) == 0;
	}
	
	private void onBack(tk2dButton btn){
		menuScript.playSndBtn();
		menuScript.goMainMenuWithTitle();
	}
	
	private void onNext(tk2dButton btn){
		PluginScript.Instance.track("/menu/selectlevel");
		menuScript.playSndBtn();
		menuScript.goSelectLevel();
	}
	
	private void onDrarevioStore(tk2dButton btn){
		PluginScript.Instance.track("/menu/magmastore");
		menuScript.playSndBtn();
		menuScript.goDrarevioStore();
	}
	
	private void onHelp(tk2dButton btn){
		PluginScript.Instance.track("/menu/upgrade/help");
		menuScript.playSndBtn();
		// A press during idle or fade-out restarts the fade-in, from the alpha the fade-out has
		// reached. A press during the hold resets its timer, which extends the display by another
		// timeShowHelp.
		if (stateHelp == 2){
			// Mirrors the time spent fading out into fade-in time so the alpha stays continuous:
			// 0.2 s into a fade-out the alpha is 1 - 0.2/0.5 = 0.6, and timeHelp becomes 0.3,
			// giving a fade-in alpha of 0.3/0.5 = 0.6.
			timeHelp = timeFadeHelp - timeHelp;
		}
		if (stateHelp == -1 || stateHelp == 2){
			stateHelp = 0;
		}
		// A press during an ongoing fade-in keeps its timer, so that fade finishes on schedule.
		if (stateHelp != 0){
			timeHelp = 0;
		}
	}
	
	public void onUpgrade(tk2dButton btn){
		menuScript.playSndBtn();
		
		// The row index comes from the digits after the last "n" in the button name, minus one:
		// "btn3" gives "3" and then 2. A name without such digits makes int.Parse throw.
		int idBtn = int.Parse(btn.name.Substring(btn.name.LastIndexOf("n")+1))-1;
		// levelUp[idBtn] must be below the price count here; maxed rows don't reach this line
		// because their buttons are disabled.
		if (puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]] <= nbStar){
			currentUp = idBtn;
			// The cast maps the row index onto UpgradeType's numeric values, so the row order must
			// follow that enum.
			switch((UpgradeType)idBtn){
				case UpgradeType.Attack:
					menuScript.showPopup(TextManager.GetText("UpAttack"),TextManager.GetText("DescAttack"),true,TextManager.GetText("BuyYes"),TextManager.GetText("BuyNo"),false);
					menuScript.showAnimTuto(idBtn,levelUp[idBtn],puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]]);
					break;
				case UpgradeType.Defense:
						menuScript.showPopup(TextManager.GetText("UpDefense"),TextManager.GetText("DescDefense"),true,TextManager.GetText("BuyYes"),TextManager.GetText("BuyNo"),false);
						menuScript.showAnimTuto(idBtn,levelUp[idBtn],puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]]);
					break;
				case UpgradeType.Shield:
					menuScript.showPopup(TextManager.GetText("UpShield"),TextManager.GetText("DescShield"),true,TextManager.GetText("BuyYes"),TextManager.GetText("BuyNo"),false);
					menuScript.showAnimTuto(idBtn,levelUp[idBtn],puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]]);
					break;
				case UpgradeType.Life:
					menuScript.showPopup(TextManager.GetText("UpLife"),TextManager.GetText("DescLife"),true,TextManager.GetText("BuyYes"),TextManager.GetText("BuyNo"),false);
					menuScript.showAnimTuto(idBtn,levelUp[idBtn],puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]]);
					break;
				case UpgradeType.NbBomb:
					menuScript.showPopup(TextManager.GetText("UpNbBomb"),TextManager.GetText("DescNbBomb"),true,TextManager.GetText("BuyYes"),TextManager.GetText("BuyNo"),false);
					menuScript.showAnimTuto(idBtn,levelUp[idBtn],puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]]);
					break;
				case UpgradeType.NbLife:
					menuScript.showPopup(TextManager.GetText("UpNbLife"),TextManager.GetText("DescNbLife"),true,TextManager.GetText("BuyYes"),TextManager.GetText("BuyNo"),false);
					menuScript.showAnimTuto(idBtn,levelUp[idBtn],puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]]);
					break;
				case UpgradeType.Power_Arc:
					menuScript.showPopup(TextManager.GetText("UpArc"),TextManager.GetText("DescArc"),true,TextManager.GetText("BuyYes"),TextManager.GetText("BuyNo"),false);
					menuScript.showAnimTuto(idBtn,levelUp[idBtn],puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]]);
					break;
				case UpgradeType.Power_BigLaser:
					menuScript.showPopup(TextManager.GetText("UpBigLaser"),TextManager.GetText("DescBigLaser"),true,TextManager.GetText("BuyYes"),TextManager.GetText("BuyNo"),false);
					menuScript.showAnimTuto(idBtn,levelUp[idBtn],puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]]);
					break;
				case UpgradeType.Power_Fire:
					menuScript.showPopup(TextManager.GetText("UpShoot"),TextManager.GetText("DescShoot"),true,TextManager.GetText("BuyYes"),TextManager.GetText("BuyNo"),false);
					menuScript.showAnimTuto(idBtn,levelUp[idBtn],puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]]);
					break;
				case UpgradeType.Power_Missile:
					menuScript.showPopup(TextManager.GetText("UpMissile"),TextManager.GetText("DescMissile"),true,TextManager.GetText("BuyYes"),TextManager.GetText("BuyNo"),false);
					menuScript.showAnimTuto(idBtn,levelUp[idBtn],puis.listPriceValueAndroid[idBtn].price[levelUp[idBtn]]);
					break;
			}
				
		}
		
		// Runs whether or not a popup opened, so the rows stay locked until enableBtn runs again,
		// which onPopup does first.
		disableBtn();
	}
	
	private void onPopup(bool response){
		enableBtn();
		// The tutorial popup's answer is ignored; closing it only records, locally and for the
		// cloud, that the tutorial was seen.
		if (tuto){
			
			PlayerPrefs.SetInt("TutoUp",1);
			PluginScript.Instance.saveBoolForCloud("TutoUp",true);
			PlayerPrefs.Save();
			tuto = false;
		}else{
		
			if (response){
				if (noMoney){
					noMoney = false;
					PluginScript.Instance.track("/menu/magmastore");
					menuScript.goDrarevioStore();
				}else{
				
					string upgradevalue = string.Empty;
					switch((UpgradeType)currentUp){
					case UpgradeType.Attack:
						upgradevalue = "Attack";
						break;
					case UpgradeType.Defense:
						upgradevalue = "Defense";
						break;
					case UpgradeType.Life:
						upgradevalue = "Life";
						break;
					case UpgradeType.Shield:
						upgradevalue = "Shield";
						break;
					case UpgradeType.NbBomb:
						upgradevalue = "NbBomb";
						break;
					case UpgradeType.NbLife:
						upgradevalue = "NbLife";
						break;
					case UpgradeType.Power_Arc:
						upgradevalue = "Power_Arc";
						break;
					case UpgradeType.Power_BigLaser:
						upgradevalue = "Power_BigLaser";
						break;
					case UpgradeType.Power_Fire:
						upgradevalue = "Power_Fire";
						break;
					case UpgradeType.Power_Missile:
						upgradevalue = "Power_Missile";
						break;
					}
					
					PluginScript.Instance.track("/menu/upgrade/buy/"+upgradevalue);
					
					// The price is read before the level rises, so the stars spent are the ones
					// shown on the row. For example, with prices 10, 20 and 40 at level 0 and 50
					// stars, this leaves 40 stars, level 1 and a shown price of 20.
					nbStar -= puis.listPriceValueAndroid[currentUp].price[levelUp[currentUp]];
					nbStarTxt.text = "X "+nbStar;
					nbStarTxt.Commit();
					
					
					levelUp[currentUp]++;
					
					if (levelUp[currentUp] < puis.listPriceValueAndroid[currentUp].price.Count){
						listLevel[currentUp].text = TextManager.GetText("Lvl")+" "+levelUp[currentUp];
						listLevel[currentUp].Commit();
						
						listPrice[currentUp].text = ""+puis.listPriceValueAndroid[currentUp].price[levelUp[currentUp]];
						listPrice[currentUp].Commit();
						
						if (nbStar < puis.listPriceValueAndroid[currentUp].price[levelUp[currentUp]]){
							listIcon[currentUp].color = Color.gray;
						}else{
							listIcon[currentUp].color = Color.white;
						}
					}else{
						listLevel[currentUp].text = TextManager.GetText("Max");
						listLevel[currentUp].Commit();
						listPrice[currentUp].text = "";
						listPrice[currentUp].Commit();
						listUp[currentUp].enabled = false;
					}
					
					// enableBtn at the top ran with the old star total; this pass regrays and
					// disables every row the smaller total can no longer pay for.
					for (int i=0; i<10; ++i){
						if (levelUp[i] < puis.listPriceValueAndroid[i].price.Count){
							if (nbStar < puis.listPriceValueAndroid[i].price[levelUp[i]]){
								listIcon[i].color = Color.gray;
								listUp[i].enabled = false;
							}else{
								listIcon[i].color = Color.white;
							}
						}else{							
							listUp[i].enabled = false;
						}
					}
					
					PlayerPrefs.SetInt("up"+currentUp,levelUp[currentUp]);
					PlayerPrefs.SetInt("nbStar",nbStar);
					PluginScript.Instance.saveIntForCloud("up"+currentUp,levelUp[currentUp]);
					PluginScript.Instance.saveIntForCloud("nbStar",nbStar);
					PlayerPrefs.Save();
				}
			}
		}
	}
	
	/// <summary>
	/// Slides the panel up from one screen height below to the origin after refreshing the star
	/// count; buttons stay disabled until FixedUpdate sees the move finish.
	/// </summary>
	public void goIn(){
		disableBtn();
		nbStar = PlayerPrefs.GetInt("nbStar",0);
		nbStarTxt.text = "X "+nbStar;
		nbStarTxt.Commit();
		
		isIn = true;
		action.endPos = new Vector2(0,0);
		isMoving = true;
		action.init(new Vector2(0,-Screen.height));
	}
	
	public void goInDown(){
		disableBtn();
		nbStar = PlayerPrefs.GetInt("nbStar",0);
		nbStarTxt.text = "X "+nbStar;
		nbStarTxt.Commit();
		isIn = true;
		action.endPos = new Vector2(0,0);
		isMoving = true;
		action.init(new Vector2(0,Screen.height));
	}
	
	/// <summary>
	/// Calls hidePub, locks the buttons and slides the panel from the origin down by one screen
	/// height; goOutUp slides it up instead.
	/// </summary>
	public void goOut(){
		PluginScript.Instance.hidePub();
		disableBtn();
		isIn= false;
		action.endPos = new Vector2(0,-Screen.height);
		isMoving = true;
		action.init(new Vector2(0,0));
	}
	
	public void goOutUp(){
		PluginScript.Instance.hidePub();
		disableBtn();
		isIn= false;
		action.endPos = new Vector2(0,Screen.height);
		isMoving = true;
		action.init(new Vector2(0,0));
	}
	
	/// <summary>
	/// These are instant counterparts of the slides: tpOut parks the panel below the screen, and
	/// tpIn puts it at the origin and rereads the tutorial flag.
	/// </summary>
	public void tpOut(){
		isIn = false;
		Vector2 pos = new Vector2(0,-Screen.height);
		transform.localPosition = pos;
	}
	
	public void tpIn(){
		Debug.Log("TP IN");
		isTP = true;
		isIn = true;
		Vector2 pos = new Vector2(0,0);
		transform.localPosition = pos;
		tuto = PlayerPrefs.GetInt("TutoUp",0) == 0;
	}
	
	public void FixedUpdate () {
		if (isMoving){
			// The step passed to move grows with fixedDeltaTime and ConfigManager's MulScale.y,
			// for example 500 * 0.02 * 1 = 10 per fixed step.
			Vector2 pos = action.move(500f * Time.fixedDeltaTime * ConfigManager.Instance.MulScale.y);
			transform.localPosition = pos;
			if (action.isFinished()){
				isMoving = false;
				
				// Only a finished move in shows the ad and then either the tutorial popup or the
				// buttons; a finished move out leaves the buttons disabled.
				if (isIn){
					PluginScript.Instance.showPub();
					if (tuto){
						menuScript.showPopup(TextManager.GetText("Tutorial"),TextManager.GetText("TutoUp"),false,"","",false);
						disableBtn();
					}else{
						enableBtn();
					}
				}
			}
		}
		
		if (stateHelp >= 0){
			timeHelp+=Time.fixedDeltaTime;
			switch(stateHelp){
			case 0:
				float al;
				// Leftover time carries into the hold, so the five-second hold starts from the
				// overshoot.
				if (timeHelp > timeFadeHelp){
					timeHelp -= timeFadeHelp;
					stateHelp++;
					al = 1;
				}else{
					al = timeHelp / timeFadeHelp;
				}
				for (int i=0; i<10; ++i){
					// Icons keep their gray or white tint and dim to half alpha as the titles
					// reach full alpha.
					listIcon[i].color = new Color(listIcon[i].color.r, listIcon[i].color.g, listIcon[i].color.b, 1f - al * 0.5f);
					listUpTitle[i].color = new Color(listUpTitle[i].color.r, listUpTitle[i].color.g, listUpTitle[i].color.b, al);
					listUpTitle[i].Commit();
				}
				break;
			case 1:
				if (timeHelp > timeShowHelp){
					timeHelp -= timeShowHelp;
					stateHelp++;
				}
				break;
			case 2:
				if (timeHelp > timeFadeHelp){
					timeHelp -= timeFadeHelp;
					stateHelp = -1;
					al = 0;
				}else{
					al = 1 - timeHelp / timeFadeHelp;
				}
				for (int i=0; i<10; ++i){
					listIcon[i].color = new Color(listIcon[i].color.r, listIcon[i].color.g, listIcon[i].color.b, 1f - al * 0.5f);
					listUpTitle[i].color = new Color(listUpTitle[i].color.r, listUpTitle[i].color.g, listUpTitle[i].color.b, al);
					listUpTitle[i].Commit();
				}
				break;
			}
		}
	}
	
	public void Update () {
		if (!isMoving && !menuScript.popupIsVisible() && isIn){
			if (Input.GetKeyDown(KeyCode.Escape)){
				// Escape works as Back only when the panel is settled in view and no popup is
				// open; onBack ignores its button argument.
				onBack(null);
			}
		}
	}
	
	public void disableBtn(){
		// Without includeInactive, GetComponentsInChildren returns only buttons on active objects,
		// this object's own included.
		tk2dButton[] listBtn = gameObject.GetComponentsInChildren<tk2dButton>();
		foreach (tk2dButton btn in listBtn){			
			btn.enabled = false;
		}
	}
	
	public void enableBtn(){
		tk2dButton[] listBtn = gameObject.GetComponentsInChildren<tk2dButton>();
		foreach (tk2dButton btn in listBtn){			
			btn.enabled = true;
		}
		// The blanket enable above also wakes drarevioBtn and locked rows, so they are turned off
		// again after it; this order is required.
		drarevioBtn.enabled = false;
		
		for (int i=0; i<10; ++i){
			if (levelUp[i] < puis.listPriceValueAndroid[i].price.Count){
				if (nbStar < puis.listPriceValueAndroid[i].price[levelUp[i]]){
					listIcon[i].color = Color.gray;
					listUp[i].enabled = false;
				}else{
					listIcon[i].color = Color.white;
				}
			}else{
				listUp[i].enabled = false;
			}
		}
	}
}
