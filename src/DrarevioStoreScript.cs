/*
 * Runs the in-game store panel that sells star packs through in-app purchases. Start wires five
 * item buttons and a back button, writes each pack's star count into its label, and subscribes to
 * the plugin's purchase callback, which OnDestroy removes. Pressing an item sets isBuying and asks
 * the plugin to show the purchase. onInApp then either credits stars, turns off ads and saves both
 * locally and to cloud storage, or shows an error popup. goIn and goOut slide the panel on and off
 * screen, and the buttons are enabled only once a slide in has finished.
 */
using UnityEngine;

public class DrarevioStoreScript : MonoBehaviour 
{
    public MenuScript menuScript;
    public PriceUpgradeInfoScript puis;

    /// <summary>
    /// Slides the panel between one screen height below and the origin. It is created in Start, so
    /// goIn and goOut must not run before Start.
    /// </summary>
    private LinearAction action = null;
    private bool isMoving = false;
    private bool isIn = false;
    /// <summary>
    /// Indexed by pack: slot i pairs with puis.starByPack[i] and with store product pack i+1.
    /// </summary>
    public tk2dButton[] listItem = new tk2dButton[5];
    public tk2dTextMesh[] listItemValue = new tk2dTextMesh[5];
    public tk2dButton back;

    private bool isBuying;
       
    void Start () {
        for(int i = 0; i < 5; i++)
        {
            listItem[i].ButtonPressedEvent += onItem;
        }
        back.ButtonPressedEvent += onBack;

        for(int i = 0; i < 5; i++)
        {
            listItemValue[i].text = string.Empty+virgule(puis.starByPack[i]);
            listItemValue[i].Commit();
        }
        action = new LinearAction();

        PluginScript.Instance.InAppTransaction += onInApp;
        // Buttons start disabled; FixedUpdate enables them only when a slide in completes.
        disableBtn();
    }

    /// <summary>
    /// Adds a comma every three digits by peeling off the lowest three digits on each pass. Inner
    /// groups are zero-padded and the leading group is not. Example: 1005 gives nb 5 with 1000
    /// still above it, so ",005"; then 1 becomes the leading group, giving "1,005". Zero or a
    /// negative price returns an empty string.
    /// </summary>
    private string virgule(int price)
    {
        string res = string.Empty;

        while(price > 0)
        {
            int nb = price%1000;
            if((price-nb) >= 1000)
            {
                if(nb < 10)
                {
                    res = ",00" + nb + res;
                }
                else if (nb < 100)
                {
                    res = ",0" + nb + res;
                }
                else
                {
                    res = "," + nb + res;
                }
            }
            else
            {
                res = nb + res;
            }

            price /= 1000;
        }

        return res;
    }

    public void onInApp(bool buy, string idInApp)
    {
        // Ignores transaction callbacks unless a purchase was started from this store's item
        // buttons.
        if(!isBuying)
            return;

        Debug.Log("buy: "+buy+ " idInApp:"+idInApp+" a");

        if(buy)
        {
            int star = PlayerPrefs.GetInt("nbStar", 0);
            // An unrecognised product identifier adds no stars, but the ad removal below still
            // applies.
            switch(idInApp)
            {
            case "com.renrivan.game.shooter.pack1":
                PluginScript.Instance.track("/AskBuyPack/pack1/TransactionAccepted");
                star += puis.starByPack[0];
                break;
            case "com.renrivan.game.shooter.pack2":
                PluginScript.Instance.track("/AskBuyPack/pack2/TransactionAccepted");
                star += puis.starByPack[1];
                break;
            case "com.renrivan.game.shooter.pack3":
                PluginScript.Instance.track("/AskBuyPack/pack3/TransactionAccepted");
                star += puis.starByPack[2];
                break;
            case "com.renrivan.game.shooter.pack4":
                PluginScript.Instance.track("/AskBuyPack/pack4/TransactionAccepted");
                star += puis.starByPack[3];
                break;
            case "com.renrivan.game.shooter.pack5":
                PluginScript.Instance.track("/AskBuyPack/pack5/TransactionAccepted");
                star += puis.starByPack[4];
                break;
            }

            PlayerPrefs.SetInt("nbStar", star);
            PluginScript.Instance.saveIntForCloud("nbStar", star);
            // Any successful purchase also turns ads off for good, both in local preferences and
            // in cloud storage.
            PlayerPrefs.SetInt("noPub", 1);

            
            PluginScript.Instance.saveBoolForCloud("noPub", true);
            if(PluginScript.Instance.pub)
            {
                PluginScript.Instance.hidePub();
                PluginScript.Instance.pub = false;
            }


            PlayerPrefs.Save();
        }
        else
        {
            // On failure the buttons are disabled while the error popup is shown.
            disableBtn();
           PluginScript.Instance.track("/AskBuyPack/Error");
            menuScript.showPopup(string.Empty, TextManager.GetText("ErrorInApp"), false, string.Empty, string.Empty, false);
        }
    }

    public void OnDestroy()
    {
        Debug.Log("STORE OnDestroy");
        PluginScript.Instance.InAppTransaction -= onInApp;
    }

    private void onPopup(bool response)
    {
        enableBtn();
    }

    private void onItem(tk2dButton btn)
    {
        menuScript.playSndBtn();
        string idBilling = string.Empty;

        // The pack index is the number after the last 'm' in the button's name, so a name ending
        // in "m3" selects the fourth pack. int.Parse throws if that suffix is not digits, and an
        // index outside 0 to 4 leaves the product identifier empty.
        int value = int.Parse(btn.name.Substring(btn.name.LastIndexOf('m')+1));

        switch(value)
        {
        case 0:
            idBilling = "com.renrivan.game.shooter.pack1";
            PluginScript.Instance.track("AskBuyPack/pack1");
            break;
        case 1:
            idBilling = "com.renrivan.game.shooter.pack2";
            PluginScript.Instance.track("AskBuyPack/pack2");
            break;
        case 2:
            idBilling = "com.renrivan.game.shooter.pack3";
            PluginScript.Instance.track("AskBuyPack/pack3");
            break;
        case 3:
            idBilling = "com.renrivan.game.shooter.pack4";
            PluginScript.Instance.track("AskBuyPack/pack4");
            break;
        case 4:
            idBilling = "com.renrivan.game.shooter.pack5";
            PluginScript.Instance.track("AskBuyPack/pack5");
            break;
        }

        isBuying = true;
        PluginScript.Instance.showBuyFeature(idBilling, TextManager.GetText("TitleInApp"), TextManager.GetText("DescInApp"));
    }

    private void onBack(tk2dButton btn)
    {
        menuScript.playSndBtn();
        menuScript.goUpgradeMenu(1);
    }

    public void goIn()
    {
        isIn = true;
        isMoving = true;
        action.endPos = new Vector2(0, 0);
        action.init(new Vector2(0, -Screen.height));
    }
    
    public void goOut()
    {
		// Ads and buttons are turned off at once, before the slide out starts.
		PluginScript.Instance.hidePub();
        disableBtn();
        isIn = false;
        isMoving = true;
        action.endPos = new Vector2(0, -Screen.height);
        action.init(new Vector2(0, 0));
    }

    public void FixedUpdate()
    {
        if(isMoving)
        {
            // Each step is 500 units per second, scaled by the fixed timestep and by
            // ConfigManager's vertical scale factor.
            Vector2 pos = action.move(500 * Time.fixedDeltaTime*ConfigManager.Instance.MulScale.y);
            transform.localPosition = pos;
            if(action.isFinished())
            {
                isMoving = false;
                // Reaching the origin shows the ad banner and enables the buttons; finishing a
                // slide out does nothing more.
                if(isIn)
                {
                    PluginScript.Instance.showPub();
                    enableBtn();
                }
            }
        }
    }

    public void Update()
    {
        if(!isMoving && isIn)
        {
            // The back key works only while the panel rests on screen, not in the middle of a
            // slide.
            if (Input.GetKeyDown (KeyCode.Escape))
                onBack(null);
        }
    }

   public void disableBtn()
    {
        // Covers every tk2dButton under this object, including the back button.
        tk2dButton[] listBtn = gameObject.GetComponentsInChildren<tk2dButton>();
        foreach(tk2dButton btn in listBtn)
        {
            btn.enabled = false;
        }
    }

    public void enableBtn()
    {

        tk2dButton[] listBtn = gameObject.GetComponentsInChildren<tk2dButton>();
        foreach(tk2dButton btn in listBtn)
        {
            btn.enabled = true;
        }
    }
}
