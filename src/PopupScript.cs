/*
 * Drives a modal popup that starts hidden. showPopup fills in the title and a word-wrapped body,
 * then shows either the yes/no button pair or a single ok button. showAnimTuto can add a tutorial
 * animation prefab and a price. Each button press plays a sound, passes the answer to
 * MenuScript.sendResponsePopup and hides the popup unless noHide is set, which No ignores. Escape
 * acts as ok in single-button mode and as no otherwise.
 */
using UnityEngine;

public class PopupScript : MonoBehaviour {
	
	public tk2dButton yesBtn;
	public tk2dButton noBtn;
	public tk2dButton okBtn;
	
	public GameObject yes;
	public GameObject no;
	public GameObject ok;
	
	public GameObject yesTxt;
	public GameObject noTxt;
	public GameObject okTxt;
	
	public tk2dTextMesh text;
	public tk2dTextMesh title;
	
	private tk2dTextMesh tk2dYesTxt;
	private tk2dTextMesh tk2dNoTxt;
	
	public MenuScript menu;
	
	private GameObject animTuto;
	public GameObject posAnimTuto;
	
	public tk2dTextMesh price;
	
	/// <summary>
	/// showPopup resets this on every call; when true, yes and ok leave the popup open, but no
	/// always hides it.
	/// </summary>
	public bool noHide;
	
	void Awake () {
		
		// The object is off from the start, and Unity runs Start only once it is active, so the
		// button handlers are hooked up on the first showPopup.
		gameObject.SetActiveRecursively(false);
		tk2dYesTxt = yesTxt.GetComponent<tk2dTextMesh>();
		tk2dNoTxt = noTxt.GetComponent<tk2dTextMesh>();		
		noHide = false;
	}
	
	void Start () {
		
		yesBtn.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate( onYes ); 
        noBtn.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate( onNo ); 
		okBtn.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate( onOk ); 
	}
	/// <summary>
	/// Wraps text by estimated width, where every character, spaces included, counts as sizeChar.
	/// For example, "aaaa bbbb" with sizeChar 15 and max 100: "aaaa" costs 60, and 0+60+15 = 75
	/// &lt; 100 keeps it on the line. Then "bbbb" gives 75+60+15 = 150 &gt;= 100, so it moves to a
	/// new line, giving "aaaa \nbbbb".
	/// </summary>
	public string parseString(string txt, int sizeChar, int sizeMaxLine)
    {
		
		string newTxt = "";
		
        char[] charArray = txt.ToCharArray();
        int sizeTxt = txt.Length;
        int sizeLigne = 0;
        string temp = "";
        int tempSize = 0;

        for (int i = 0; i < sizeTxt; i++)
        {
			// A null character is treated as a word separator, just like a space.
			if(charArray[i] == ' ' || charArray[i] == '\0')
			{				
				// A space followed by ?, !, ; or : is appended to the current word together with
				// the mark, and the mark is skipped. The mark therefore never starts a line, and
				// both characters count toward the width.
				if(i+1 < sizeTxt && ( charArray[i+1] == '?' ||  charArray[i+1] == '!' ||  charArray[i+1] == ';' ||  charArray[i+1] == ':'))
				{
					temp+="" + charArray[i]+charArray[i+1];
					tempSize+=sizeChar+sizeChar;
					i++;
				}
				
				
				if(sizeLigne+tempSize+sizeChar >= sizeMaxLine)
				{
					// The new line starts with the wrapped word plus its trailing space already
					// counted.
					sizeLigne = tempSize+sizeChar;
					tempSize = 0;
					newTxt+="\n"+temp+" ";
					temp = "";
				}
				else
				{
					sizeLigne+=tempSize+sizeChar; 
					newTxt+=temp+" ";
					temp = "";
					tempSize = 0;
				}
			}
			else
			{
				temp+=""+charArray[i];
				tempSize+=sizeChar;
			}
        }
		
			// The last word has no separator after it, so it is flushed here. When it wraps it
			// gets no trailing space.
			if(sizeLigne+tempSize+sizeChar >= sizeMaxLine)
			{
				sizeLigne = 0;
				tempSize = 0;
				newTxt+="\n"+temp;
				temp = "";
			}
			else
			{
				sizeLigne+=tempSize+sizeChar; 
				newTxt+=temp+" ";
				temp = "";
				tempSize = 0;
			}
		
		Debug.Log("newStr:"+newTxt);
		
        return newTxt;
    }
	
	public void showPopup(string tt, string txt, bool yesNo = false,string txtYes="",string txtNo="", bool noH = false)
	{	
		noHide = noH;
		
		gameObject.SetActiveRecursively(true);
		if(yesNo)
		{
			
			yes.active=true;
			no.active=true;
			
			ok.active=false;
			
			yesTxt.active=true;
			noTxt.active=true;
			okTxt.active=false;
			
			tk2dYesTxt.text = txtYes;
			tk2dYesTxt.Commit();
			tk2dNoTxt.text = txtNo;
			tk2dNoTxt.Commit();
		}
		else
		{
			yes.active=false;
			no.active=false;
			
			ok.active=true;	
			
			yesTxt.active=false;
			noTxt.active=false;
			okTxt.active=true;
		}
		
		// The price is hidden on every show; only a later showAnimTuto with a positive price turns
		// it back on.
		price.renderer.enabled = false;
		
		// With 15 per character and a limit of 200, a line holds at most 13 characters, since 13 ×
		// 15 = 195 stays under 200.
		text.text =	parseString(txt, 15, 200);
		text.Commit();
		
		title.text =	tt;
		title.Commit();
		
		
		gameObject.active = true;
	}
	
	/// <summary>
	/// A negative id skips the animation entirely. Attack and Defense create no prefab. A priceItem
	/// of zero or less hides the price.
	/// </summary>
	public void showAnimTuto(int idAnimTuto = -1, int levelAnimTuto = -1, int priceItem = 0)
	{
		
		if(idAnimTuto >= 0)
		{
			
			switch((UpgradeType)idAnimTuto)
			{
				case UpgradeType.Attack:
				
					break;
				case UpgradeType.Defense:
				
					break;
				case UpgradeType.Shield:
					// Instantiated with no parent, so the animation is not a child of the popup
					// and hidePopup must destroy it explicitly.
					animTuto = Instantiate(ConfigManager.Instance.GetPrefab("TutoShield") , posAnimTuto.transform.position, Quaternion.identity) as GameObject;
					break;
				case UpgradeType.Life:
					animTuto = Instantiate(ConfigManager.Instance.GetPrefab("TutoLife") , posAnimTuto.transform.position, Quaternion.identity) as GameObject;
					break;
				case UpgradeType.NbBomb:
					animTuto = Instantiate(ConfigManager.Instance.GetPrefab("TutoNbBomb") , posAnimTuto.transform.position, Quaternion.identity) as GameObject;
					break;
				case UpgradeType.NbLife:
					animTuto = Instantiate(ConfigManager.Instance.GetPrefab("TutoNbLife") , posAnimTuto.transform.position, Quaternion.identity) as GameObject;
					break;
				case UpgradeType.Power_Arc:
					animTuto = Instantiate(ConfigManager.Instance.GetPrefab("TutoArc") , posAnimTuto.transform.position, Quaternion.identity) as GameObject;
					break;
				case UpgradeType.Power_BigLaser:
					animTuto = Instantiate(ConfigManager.Instance.GetPrefab("TutoBigLaser") , posAnimTuto.transform.position, Quaternion.identity) as GameObject;
					break;
				case UpgradeType.Power_Fire:
					animTuto = Instantiate(ConfigManager.Instance.GetPrefab("TutoFire") , posAnimTuto.transform.position, Quaternion.identity) as GameObject;
					break;
				case UpgradeType.Power_Missile:
					animTuto = Instantiate(ConfigManager.Instance.GetPrefab("TutoMissile") , posAnimTuto.transform.position, Quaternion.identity) as GameObject;
					break;
				
			}
			
			
			if(animTuto)
			{
				// DontRequireReceiver keeps prefabs without a setLevel method from raising an
				// error.
				animTuto.SendMessage("setLevel", levelAnimTuto, SendMessageOptions.DontRequireReceiver);
			}
		}
		if(priceItem>0)
		{
			price.renderer.enabled = true;
			price.text = "" + priceItem;
			price.Commit();
		}
		else
		{
			price.renderer.enabled = false;
		}
	}
	
	
	public void hidePopup()
	{
		if(animTuto != null)
		{
			Destroy(animTuto);
			animTuto = null;
		}
		gameObject.SetActiveRecursively(false);
	}
	
	public bool isVisible()
	{
		return gameObject.active;
	}
	
	public void onYes(tk2dButton btn) 
	{
		SoundManager.Instance.playSound(SoundType.Btn);
		menu.sendResponsePopup(true);
		
		if(!noHide)
		hidePopup();
	}

	/// <summary>
	/// Unlike yes and ok, no hides the popup even when noHide is set.
	/// </summary>
	public void onNo(tk2dButton btn) 
	{
		SoundManager.Instance.playSound(SoundType.Btn);
		menu.sendResponsePopup(false);
		
		hidePopup();
	}
	
	public void onOk(tk2dButton btn) 
	{
		SoundManager.Instance.playSound(SoundType.Btn);
		menu.sendResponsePopup(true);
		
		if(!noHide)
		hidePopup();
	}
	
	void Update()
	{
		if( Input.GetKeyDown(  KeyCode.Escape) )
		{		
			
			// The active state of ok tells single-button mode apart from yes/no mode. Update runs
			// only while the popup is active.
			if( ok.active ){
				onOk(null);
			}else{
				onNo(null);
			}
		}
	}
}
