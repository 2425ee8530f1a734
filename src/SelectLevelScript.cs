/*
 * Runs a ten-level selection screen. It has a horizontal strip of level panels that the player
 * drags with inertia or steps through by pressing indicator diodes, three difficulty toggles, and
 * a button that starts the chosen level. Saved PlayerPrefs progress decides which panels are
 * locked and which difficulties can be picked: stars per level, the unlocked level count, the
 * highest difficulty per level and the last choices. changeDiod is the central step: it records
 * the current level, lights one diode, moves or snaps the strip, and updates the title, Start
 * button and difficulty states. goIn and goOut slide the whole screen through the same
 * LinearAction that scrolls the strip, and FixedUpdate finishes that slide before any drag
 * handling.
 */
using UnityEngine;

public class SelectLevelScript : MonoBehaviour {
	/// <summary>
	/// Indexed by level 0–9; Start and refreshData set each panel's "_Blend" to 1 for levels below
	/// levelMax and 0.2 for the rest, paired with the lock icons in listCadenas.
	/// </summary>
	public GameObject[]	listBG			= new GameObject[10];
	public GameObject[]	listCadenas		= new GameObject[10];
	/// <summary>
	/// Each diode's GameObject name must parse as its 1-based level number, because onDiod and
	/// changeDiod turn it into an index with int.Parse(name)-1.
	/// </summary>
	public GameObject[]	listDiod		= new GameObject[10];
		
	/// <summary>
	/// Order is Easy, Medium, Hard, matching lastDiff values 0–2 and the animation names played for
	/// each index.
	/// </summary>
	public GameObject[]	listDiff		= new GameObject[3];
	public GameObject[]	listDiffCadenas	= new GameObject[3];
	
	public GameObject[]	listNbStars		= new GameObject[10];
	public GameObject	listBGLevel;
	public GameObject	nextBtn;
	public GameObject	backBtn;
	public GameObject	titleLevel;
	
	public MenuScript	menuScript;
	
	/// <summary>
	/// Per level, the highest unlocked difficulty index; changeDiod enables difficulty i only when
	/// this is at least i, so a stored 0 leaves only Easy.
	/// </summary>
	private int[]		levelDiffUnlocked	= new int[10];
	
	private tk2dButton	btnNextScript;
	
	/// <summary>
	/// The lit diode; its button stays disabled so the current level cannot be pressed again, and
	/// changeDiod re-enables it before lighting another.
	/// </summary>
	private GameObject	lastDiodBtn;
	/// <summary>
	/// Shared by the screen slide (isMovingMenu) and the strip scroll (isMoving); the changeDiod
	/// call at the end of a slide re-initialises it for scrolling.
	/// </summary>
	private LinearAction	action;
	private bool		isMoving;
	/// <summary>
	/// How many panels the strip jumps, at least 1; it multiplies the scroll step so long jumps
	/// take about as long as short ones.
	/// </summary>
	private int			factorSpeed;
	
	private bool		isMovingMenu;
	private bool		isInMenu;
	
	/// <summary>
	/// Number of unlocked levels; indices below it are playable and get an enabled Start button.
	/// </summary>
	private int			levelMax;
	
	private int			lastDiff;
	private int			level;
	/// <summary>
	/// While true, FixedUpdate ignores touch and inertia, and the tutorial popup is shown when the
	/// screen finishes sliding in.
	/// </summary>
	private bool		tutoSelectLevel;
	
	// inertie tactile
	private int[]		bufferLength		= new int[8];
	/// <summary>
	/// Ring index into bufferLength's 8 slots, which hold the last 8 per-step horizontal drag
	/// deltas in pixels; masking with 7 wraps it from 7 back to 0.
	/// </summary>
	private int			idBuffer;
	private Vector2		lastTouch;
	/// <summary>
	/// While dragging, the sum of the last 8 deltas; after release it decays by an eighth each step
	/// and drives the strip's inertia.
	/// </summary>
	private float		speed;
	private bool		lastPressed;
	
	/// <summary>
	/// fixedTime when a press began on the current panel, or -1 when no such press is active; it
	/// lets a release tell a tap from a drag.
	/// </summary>
	private float		lastTimeTouch	= -1;
	
	void Start () {
		tk2dButton btn = backBtn.GetComponent<tk2dButton>();
		btn.ButtonPressedEvent += onBack;
		
		btnNextScript = nextBtn.GetComponent<tk2dButton>();
		btnNextScript.ButtonPressedEvent += onNext;
				
		// Diodes are handled by their index, so the lists must hold 10 diodes and 3 difficulty
		// buttons.
		for(int i=0; i<10; ++i) {
			btn = listDiod[i].GetComponent<tk2dButton>();
			btn.ButtonPressedEvent += onDiod;
		}
		
		// Diode 0 counts as lit at first so that the changeDiod call below has a previous diode to
		// switch off.
		lastDiodBtn = listDiod[0];
		btn = listDiod[0].GetComponent<tk2dButton>();
		btn.enabled = false;
		
		for(int i=0; i<3; ++i) {
			tk2dButton btn2 = listDiff[i].GetComponent<tk2dButton>();
			btn2.ButtonPressedEvent += onDiff;
		}
		
		// GET DATA
		for(int i=0; i<10; ++i) {
			tk2dTextMesh	textMesh = listNbStars[i].GetComponent<tk2dTextMesh>();
			textMesh.text = string.Empty + PlayerPrefs.GetInt("nbStar" + i, 0);
			textMesh.Commit();
		}
		for(int i=0; i<10; ++i) {
			levelDiffUnlocked[i] = PlayerPrefs.GetInt("diff" + i, 0);
		}
		
		// With no save, levelMax is 1, so only the first level is unlocked.
		levelMax = PlayerPrefs.GetInt("levelMax", 1);
		for(int i=0; i<levelMax; ++i) {
			listBG[i].renderer.sharedMaterial.SetFloat("_Blend", 1.0f);
			listCadenas[i].renderer.enabled = false;
		}
		for(int i=levelMax; i<10; ++i) {
			listBG[i].renderer.sharedMaterial.SetFloat("_Blend", 0.2f);
			listCadenas[i].renderer.enabled = true;
		}
		
		isMoving = false;
		action = new LinearAction();
	
		// Defaults to Medium; the value indexes listDiff directly, so a saved value must be 0–2.
		lastDiff = PlayerPrefs.GetInt("lastDiff", 1);
		tk2dAnimatedSprite sprite = listDiff[lastDiff].GetComponent<tk2dAnimatedSprite>();
		switch(lastDiff) {
			case 0:
				sprite.Play("easyOn");
				break;
			case 1:
				sprite.Play("mediumOn");
				break;
			case 2:
				sprite.Play("hardOn");
				break;
		}
		
		// Buttons stay off until the slide-in started by goIn completes in FixedUpdate.
		disableBtn();
		// Stops FixedUpdate and Update until goIn turns the script back on.
		enabled = false;
		
		// Snaps the strip straight to the saved level; changeDiod may lower lastDiff if that level
		// lacks the saved difficulty.
		changeDiod(PlayerPrefs.GetInt("lastLevel", 0), true);
		
		tutoSelectLevel = PlayerPrefs.GetInt("tutoSelectLevel", 1) == 1;
	}
	
	/// <summary>
	/// Callback for the tutorial popup; the response is ignored, and the flag is cleared in memory,
	/// in PlayerPrefs and in cloud storage so the popup is not shown again.
	/// </summary>
	void onPopup(bool response) {
		enableBtn();
		tutoSelectLevel = false;
		
		PlayerPrefs.SetInt("tutoSelectLevel", tutoSelectLevel ? 1 : 0);
		
		PluginScript.Instance.saveBoolForCloud("tutoSelectLevel", tutoSelectLevel);
	}
	
	/// <summary>
	/// Re-reads the same saved progress as Start but keeps the button wiring and enabled state;
	/// call it after progress changes so stars, locks and difficulties match the save.
	/// </summary>
	void refreshData() {
		for(int i=0; i<10; ++i) {
			tk2dTextMesh	textMesh = listNbStars[i].GetComponent<tk2dTextMesh>();
			textMesh.text = string.Empty + PlayerPrefs.GetInt("nbStar" + i, 0);
			textMesh.Commit();
		}
		for(int i=0; i<10; ++i) {
			levelDiffUnlocked[i] = PlayerPrefs.GetInt("diff" + i, 0);
		}
		
		levelMax = PlayerPrefs.GetInt("levelMax", 1);
		for(int i=0; i<levelMax; ++i) {
			listBG[i].renderer.sharedMaterial.SetFloat("_Blend", 1.0f);
			listCadenas[i].renderer.enabled = false;
		}
		for(int i=levelMax; i<10; ++i) {
			listBG[i].renderer.sharedMaterial.SetFloat("_Blend", 0.2f);
			listCadenas[i].renderer.enabled = true;
		}
		
		lastDiff = PlayerPrefs.GetInt("lastDiff", 1);
		tk2dAnimatedSprite sprite = listDiff[lastDiff].GetComponent<tk2dAnimatedSprite>();
		switch(lastDiff) {
			case 0:
				sprite.Play("easyOn");
				break;
			case 1:
				sprite.Play("mediumOn");
				break;
			case 2:
				sprite.Play("hardOn");
				break;
		}
		
		tutoSelectLevel = PlayerPrefs.GetInt("tutoSelectLevel", 1) == 1;
		
		changeDiod(PlayerPrefs.GetInt("lastLevel", 0), true);
	}

	/// <summary>
	/// Update also calls this with null on Escape, so btn must not be used.
	/// </summary>
	public void onBack(tk2dButton btn) {
		PluginScript.Instance.track("/menu/mainmenu");
		
		menuScript.playSndBtn();
		menuScript.goUpgradeMenu(1);
	}
	
	public void onNext(tk2dButton btn) {
		launchLevel();
	}
	
	/// <summary>
	/// level is 0-based while the manager gets it 1-based; for example, the third panel gives level
	/// 2 and sends 3. The choice is saved locally and to the cloud, then flushed before the scene
	/// load.
	/// </summary>
	public void launchLevel() {
		menuScript.playSndBtn();
		
		PluginScript.Instance.hidePub();
		
		ManagerScript.Instance.mode	= GameType.Evolution;
		ManagerScript.Instance.diff	= lastDiff;
		ManagerScript.Instance.level	= level + 1;

		PlayerPrefs.SetInt("lastDiff", lastDiff);
		PlayerPrefs.SetInt("lastLevel", level);
		
		PluginScript.Instance.saveIntForCloud("lastDiff", lastDiff);
		PluginScript.Instance.saveIntForCloud("lastLevel", level);
		
		PlayerPrefs.Save();
		
		TransManager.Instance.LoadScene("LoadingScene", true);
	}
	
	/// <summary>
	/// A diode named "4" selects index 3, and the strip animates there.
	/// </summary>
	public void onDiod(tk2dButton btn) {
		menuScript.playSndBtn();
		
		changeDiod(int.Parse(btn.name)-1);
	}
	
	/// <summary>
	/// Turns the current difficulty sprite off, then lights the one named by the pressed button;
	/// any other object name leaves lastDiff unchanged with its sprite off.
	/// </summary>
	public void onDiff(tk2dButton btn) {
		menuScript.playSndBtn();
		tk2dAnimatedSprite sprite = listDiff[lastDiff].GetComponent<tk2dAnimatedSprite>();
		switch(lastDiff) {
			case 0:
				sprite.Play("easyOff");
				break;
			case 1:
				sprite.Play("mediumOff");
				break;
			case 2:
				sprite.Play("hardOff");
				break;
		}
		switch(btn.gameObject.name) {
			case "Easy":
				lastDiff = 0;
				sprite = listDiff[lastDiff].GetComponent<tk2dAnimatedSprite>();
				sprite.Play("easyOn");
				break;
			case "Medium":
				lastDiff = 1;
				sprite = listDiff[lastDiff].GetComponent<tk2dAnimatedSprite>();
				sprite.Play("mediumOn");
				break;
			case "Hard":
				lastDiff = 2;
				sprite = listDiff[lastDiff].GetComponent<tk2dAnimatedSprite>();
				sprite.Play("hardOn");
				break;
		}
	}
	
	void FixedUpdate () {
	
		// The screen slide moves the whole object toward action.endPos and returns early, so no
		// drag is read mid-slide.
		if(isMovingMenu) {
			Vector2 p = action.move(500.0f * Time.fixedDeltaTime  * ConfigManager.Instance.MulScale.x);
			transform.localPosition = p;
			
			if(action.isFinished()) {
				isMovingMenu = false;
				lastPressed = false;
				speed = 0;
				
				// Panels are 248*Mul apart and the strip's x is negative; with Mul 1, an x of -500
				// gives -RoundToInt(-2.016) = 2.
				int i = -Mathf.RoundToInt(listBGLevel.transform.localPosition.x / (248 * ConfigManager.Instance.Mul));
				changeDiod(i);
				
				// After goIn the screen goes live. After goOut the script disables itself.
				if(isInMenu) {
					PluginScript.Instance.showPub();
					
					if(tutoSelectLevel) {
						menuScript.showPopup(TextManager.GetText("Tutorial"), TextManager.GetText("TutoSelectLevel"), false);
						
						disableBtn();
					} else {
						enableBtn();
					}
				}
				else
					enabled = false;
			}
			return;
		}
		
		// With the tutorial pending, the strip neither scrolls nor reacts to touch.
		if(tutoSelectLevel)
			return;
	
		// Animated snap: the step grows with factorSpeed, so a jump of 3 panels moves 3 times
		// faster; z stays fixed at -1.
		if(isMoving) {
			Vector2 p = action.move(500.0f * Time.fixedDeltaTime * ConfigManager.Instance.MulScale.y * factorSpeed);
			listBGLevel.transform.localPosition = new Vector3(p.x, p.y, -1);
			
			if(action.isFinished()) {
				isMoving = false;
			}
		}
		
		Vector2 mp = Vector2.zero;
		bool touch = false;
		if(Input.GetMouseButton(0)) {
			mp = Input.mousePosition;
			touch = true;
		}
		
		if(touch) {
			// Only presses inside the current panel's vertical band count as drags.
			if(isInSelector(mp)) {
				// Tap timing starts only if the first pressed step lands on the current panel's
				// rectangle.
				if(lastTimeTouch == -1) {
					if(isInBg(mp))
						lastTimeTouch = Time.fixedTime;
				}
			
				// On the first step of a press the delta is zero.
				if(!lastPressed) {
					lastTouch = mp;
				}
				
				// Moves under 5*MulScale.x pixels from the last sample count as no motion, so
				// jitter neither builds speed nor turns a tap into a drag.
				if(Mathf.Abs(lastTouch.x - mp.x) < 5.0f * ConfigManager.Instance.MulScale.x) {
					mp = lastTouch;
				}
				
				// For example, 10 pixels per step over 8 steps gives a speed of 80.
				bufferLength[idBuffer] = (int)(mp.x - lastTouch.x);
				
				++idBuffer;
				idBuffer &= 0x7;
				
				speed = 0;
				for(int i=0; i<8; ++i)
					speed += bufferLength[i];

				lastTouch = mp;
				// Dragging cancels any snap animation in progress.
				isMoving = false;
				lastPressed = true;
			} else {
				// A hold outside the band still counts as touch, so the inertia code below will
				// not snap the strip while the press lasts.
				touch = true;
			}
		} else {
			
			// A release is a tap only if the press began on the panel less than 0.2 s ago, speed
			// is below the threshold, no snap is running and the level is unlocked; a tap starts
			// that level.
			if(lastTimeTouch != -1) {
				
				Debug.Log("d:" + (Time.fixedTime - lastTimeTouch) + " s:" + Mathf.Abs(speed));
				
				if(Time.fixedTime - lastTimeTouch < 0.2f) {
					if(Mathf.Abs(speed) < 5.0f * ConfigManager.Instance.MulScale.x && !isMoving) {
						if(level < levelMax) {
							Debug.Log("LAUNCH LEVEL " + (Time.fixedTime - lastTimeTouch));
							launchLevel();
						}
					}
				}
					
				lastTimeTouch = -1;
			}
			
			// Clears the delta buffer so the next drag starts from zero; speed itself is kept for
			// inertia.
			if(lastPressed) {
				for(int i=0; i<8; ++i)
					bufferLength[i] = 0;
				
				idBuffer = 0;
			}
			
			lastPressed = false;
			
			// Once the strip is idle and nearly still, it snaps to the nearest panel.
			if(!isMoving) {
				if(Mathf.Abs(speed) < 0.05 * ConfigManager.Instance.MulScale.x) {
					speed = 0;
					int i = -Mathf.RoundToInt(listBGLevel.transform.localPosition.x / (248 * ConfigManager.Instance.Mul));
					changeDiod(i);
				}
			}
		}
		
		if(speed != 0) {
			// Decay by an eighth per step: 80, then 70, then 61.25, and so on until it drops under
			// 0.05*MulScale.x and the strip snaps.
			speed = speed - (speed / 8.0f);
	
			if(Mathf.Abs(speed) < 0.05 * ConfigManager.Instance.MulScale.x && !touch) {
				speed = 0;
				int i = -Mathf.RoundToInt(listBGLevel.transform.localPosition.x / (248 * ConfigManager.Instance.Mul));
				changeDiod(i);
			}
			
			// Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step.
			listBGLevel.transform.Translate(new Vector3(speed * 10.0f * ConfigManager.Instance.MulScale.x * Time.deltaTime, 0));
			
			// The strip's x stays within [-2232*Mul, 0]; 2232 = 9*248 is the tenth panel's
			// position.
			if(listBGLevel.transform.localPosition.x < -2232 * ConfigManager.Instance.Mul) {
				speed = 0;
				listBGLevel.transform.localPosition = new Vector3(-2232 * ConfigManager.Instance.Mul, listBGLevel.transform.localPosition.y, listBGLevel.transform.localPosition.z);
				changeDiod(9);
			} else if(listBGLevel.transform.localPosition.x > 0) {
				speed = 0;
				listBGLevel.transform.localPosition = new Vector3(0, listBGLevel.transform.localPosition.y, listBGLevel.transform.localPosition.z);
				changeDiod(0);
			}
		}
	}
	
	void Update () {
		// Escape is the Android back key; it only counts when no popup is open and the screen is
		// visible and still.
		if(!isMovingMenu && !menuScript.popupIsVisible() && isInMenu && Input.GetKeyDown(KeyCode.Escape)) {
			onBack(null);
		}
	}
	
	/// <summary>
	/// Tests a screen point against the current panel's rectangle, centred on its world position
	/// with localScale as its size, so the panel's world units must equal screen pixels.
	/// </summary>
	bool isInBg(Vector2 p) {
	    Transform tr			= listBG[level].transform;
		
		return p.x >= tr.position.x - tr.localScale.x / 2.0f && p.y >= tr.position.y - tr.localScale.y / 2.0f && p.x <= tr.position.x + tr.localScale.x / 2.0f && p.y <= tr.position.y + tr.localScale.y / 2.0f;
	}
	
	/// <summary>
	/// Checks only the vertical band, so any x across the row counts.
	/// </summary>
	bool isInSelector(Vector2 p) {
	    Transform tr			= listBG[level].transform;
		
		return p.y >= tr.position.y - tr.localScale.y / 2.0f && p.y <= tr.position.y + tr.localScale.y / 2.0f;
	}
	
	/// <summary>
	/// With immediate set, the strip jumps at once; otherwise it starts an animated move read by
	/// FixedUpdate.
	/// </summary>
	void changeDiod(int idDiod, bool immediate=false) {
		level = idDiod;
		
		tk2dButton btn = lastDiodBtn.GetComponent<tk2dButton>();
		btn.enabled = true;
		
		tk2dAnimatedSprite sprite = lastDiodBtn.GetComponent<tk2dAnimatedSprite>();
		sprite.Play("diodeOff");
		
		// The previous index sets factorSpeed; for example, a move from diode 2 to diode 6 gives
		// 4.
		int oldDiod = int.Parse(lastDiodBtn.name)-1;
		
		lastDiodBtn = listDiod[idDiod];
		btn = lastDiodBtn.GetComponent<tk2dButton>();
		btn.enabled = false;
		
		sprite = lastDiodBtn.GetComponent<tk2dAnimatedSprite>();
		sprite.Play("diodeOn");
		
		if(!immediate) {
			isMoving = true;
			// The target x for level 4 with Mul 1 is -992.
			action.endPos = new Vector2(-idDiod * 248 * ConfigManager.Instance.Mul, listBGLevel.transform.localPosition.y);
			action.init(new Vector2(listBGLevel.transform.localPosition.x, listBGLevel.transform.localPosition.y));
			
			factorSpeed = Mathf.Abs(idDiod - oldDiod);
			if(factorSpeed < 1)
				factorSpeed = 1;
		} else
			listBGLevel.transform.localPosition = new Vector3(-idDiod * 248 * ConfigManager.Instance.Mul, listBGLevel.transform.localPosition.y, listBGLevel.transform.localPosition.z);
		
		tk2dTextMesh textMesh = titleLevel.GetComponent<tk2dTextMesh>();
		// Two-digit title: index 0 shows "01" and index 9 shows "10".
		if(idDiod < 9)
			textMesh.text = "0" + (idDiod + 1);
		else
			textMesh.text = string.Empty + (idDiod + 1);
			
		textMesh.Commit();
	
		if(idDiod < levelMax) {
			nextBtn.renderer.enabled = true;
			btnNextScript.enabled = true;
			
			for(int i=0; i<3; ++i) {
				sprite = listDiff[i].GetComponent<tk2dAnimatedSprite>();
				tk2dButton btn2 = listDiff[i].GetComponent<tk2dButton>();
				
				if(levelDiffUnlocked[idDiod] >= i) {
					sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					btn2.enabled = true;
					listDiffCadenas[i].renderer.enabled = false;
				} else {
					sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
					btn2.enabled = false;
					listDiffCadenas[i].renderer.enabled = true;
				}
			}
			
			// If the saved difficulty is above what this level allows, the highest allowed one is
			// lit and becomes lastDiff; for example, lastDiff 2 with 1 unlocked lights Medium,
			// turns Hard off and sets lastDiff to 1.
			int diff = lastDiff;
			
			if(levelDiffUnlocked[idDiod] < lastDiff)
				diff = levelDiffUnlocked[idDiod];
			
			sprite = listDiff[diff].GetComponent<tk2dAnimatedSprite>();
			switch(diff) {
				case 0:
					sprite.Play("easyOn");
					break;
				case 1:
					sprite.Play("mediumOn");
					break;
				case 2:
					sprite.Play("hardOn");
					break;
			}
			
			if(diff != lastDiff) {
				sprite = listDiff[lastDiff].GetComponent<tk2dAnimatedSprite>();
				switch(lastDiff) {
					case 0:
						sprite.Play("easyOff");
						break;
					case 1:
						sprite.Play("mediumOff");
						break;
					case 2:
						sprite.Play("hardOff");
						break;
				}
				
				lastDiff = diff;
			}
		} else {
			// A locked level hides Start, dims and locks all three difficulties, and turns the
			// chosen one off while keeping lastDiff.
			nextBtn.renderer.enabled = false;
			btnNextScript.enabled = false;
			
			for(int i=0; i<3; ++i) {
				sprite = listDiff[i].GetComponent<tk2dAnimatedSprite>();
				sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
				listDiffCadenas[i].renderer.enabled = true;
				
				tk2dButton btn2 = listDiff[i].GetComponent<tk2dButton>();
				btn2.enabled = false;
			}
			
			sprite = listDiff[lastDiff].GetComponent<tk2dAnimatedSprite>();
			switch(lastDiff) {
				case 0:
					sprite.Play("easyOff");
					break;
				case 1:
					sprite.Play("mediumOff");
					break;
				case 2:
					sprite.Play("hardOff");
					break;
			}
		}
	}
	
	/// <summary>
	/// Needs Start to have run, since action is created there; the screen slides up from
	/// -Screen.height to 0, and buttons wait for the slide's end.
	/// </summary>
	public void goIn() {
		enabled = true;
		isInMenu = true;
		
		isMovingMenu = true;
		action.endPos = new Vector2(0, 0);
		action.init(new Vector2(0,-Screen.height));
	}
	
	/// <summary>
	/// Buttons go off at once, and FixedUpdate disables the script when the slide ends.
	/// </summary>
	public void goOut() {
		PluginScript.Instance.hidePub();
		
		disableBtn();
		isInMenu = false;
		isMovingMenu = true;
		action.endPos = new Vector2(0, -Screen.height);
		action.init(new Vector2(0,0));
	}
	
	public void disableBtn() {
		// Includes every diode and difficulty button under this object.
		tk2dButton[] btns = gameObject.GetComponentsInChildren<tk2dButton>();
		foreach(tk2dButton btn in btns) {
			btn.enabled = false;
		}
	}
	
	public void enableBtn() {
		tk2dButton[] btns = gameObject.GetComponentsInChildren<tk2dButton>();
		foreach(tk2dButton btn in btns) {
			btn.enabled = true;
		}
		// Locks the current level's diode, Start and difficulties again as they stand.
		changeDiod(level);
	}
}
