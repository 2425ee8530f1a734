/*
 * Bridges game code to a Java application class through JNI. Each public call first checks its
 * feature flag, then packs its arguments into a jvalue array whose order and types match the JNI
 * signature string. It then invokes a static void method by name through CallAppStaticVoidMethod.
 * Java strings made with NewStringUTF are released as local references right after each call. One
 * instance is kept across scene loads, and its Awake runs setup for the enabled features. The
 * callback methods at the end turn string arguments into raises of the InAppTransaction,
 * CloudChange and CloudFinish events.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PluginScript : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run; any later copy destroys itself, so this always points at the
    /// surviving object.
    /// </summary>
    private static PluginScript instance = null; 
    public static PluginScript Instance
	{
		get 
		{ 
			return instance; 
		}
		
		
	}
	
	/// <summary>
	/// Feature flags gate each group of calls: when a flag is false its methods return without
	/// calling into Java, and isGameCenterAvailable returns false.
	/// </summary>
	public bool mmusia;
	public bool inApp;
	public bool tracker;
	public bool gameCenter;
	public bool pub;
	public bool cloud;
	
	/// <summary>
	/// Awake passes only the Android identifier to initTracker.
	/// </summary>
	public string idenTrackerIOS;
	public string idenTrackerAndroid;
	
	public List<string> listInApp = new List<string>();
	public List<Pub> listPub = new List<Pub>();
	/// <summary>
	/// Awake reads these entries and calls initPub once for each of them, in list order.
	/// </summary>
	public List<PubAndroid> listPubAndroid = new List<PubAndroid>();
	
	/// <summary>
	/// buy is true when raised from transactionOk and false when raised from transactionNok.
	/// </summary>
	public delegate void PluginInAppDelegate( bool buy, string idInApp); 
	public event PluginInAppDelegate InAppTransaction;
	
	public delegate void PluginCloudDelegate( string keyvalue);
	public event PluginCloudDelegate CloudChange;
	
	public delegate void PluginFinishCloudDelegate();
	public event PluginFinishCloudDelegate CloudFinish;
	
	void Awake () 
	{
		// A second copy, for example from reloading the scene that holds this object, removes both
		// its component and its GameObject, so the first instance stays the only one.
		if( instance != null && instance != this ) 
		{
			DestroyObject( this );
			DestroyObject( gameObject );
			return;
		}
		else
		{
			instance = this;
			DontDestroyOnLoad( this );
			
			// Runs whatever the flags are, so debug is switched off on every start-up.
			setDebug(false);
			
			if(mmusia)
				initMMusia();
			if(tracker)
				initTracker(idenTrackerAndroid);
			if(pub)
			{
				foreach (PubAndroid p in listPubAndroid)
		        {
					// The two position values are combined with a bitwise OR into one value, which
					// initPub sends to Java as a single int.
					initPub(p.identifier, p.type, p.posX | p.posY);
		        }
			}
			// changeDefaultPub checks the pub flag itself, so this call has no effect when ads are
			// off.
			changeDefaultPub(1);
		}
		
	}
	
	public void setDebug(bool value)
    {
        // jvalue is a union, and setting its z member fills the boolean slot that the "Z" in
        // "(Z)V" expects.
        jvalue[] args = new jvalue[1];
		args[0].z = value;
		CallAppStaticVoidMethod("setDebug", "(Z)V", args);
		
		
    }
	
	
	 public void initDrarevioUtils()
    {
		CallAppStaticVoidMethod("initDrarevioUtils", "()V", null);
		
    }
	
	
    public void initMMusia()
    {
        if (!mmusia) return; 
		CallAppStaticVoidMethod("initMMusia", "()V", null);		
       
    }

    public void showMoreGames()
    {
     	if (!mmusia) return; 
		CallAppStaticVoidMethod("showMoreGames", "()V", null);	
    }
	
	public void showOtherGames()
    {
        if (!mmusia) return; 
		CallAppStaticVoidMethod("showOtherGames", "()V", null);	
    }

    public void showNews()
    {
        if (!mmusia) return; 
		CallAppStaticVoidMethod("showNews", "()V", null);	
       
    }

    public void showPromo()
    {
        if (!mmusia) return; 
		CallAppStaticVoidMethod("showPromo", "()V", null);	
       
    }
	
	
	
  	public void initPub(string adKey, AdType adType, AdPos adPos)
	{
        if (!pub) return;
		 // Slot order must match "(Ljava/lang/String;II)V": the string comes first, then the two
		 // enums, which are sent as their int values.
		 jvalue[] args = new jvalue[3];
			args[0].l = AndroidJNI.NewStringUTF(adKey);
			args[1].i = (int)adType;
			args[2].i = (int)adPos;
		CallAppStaticVoidMethod("initPub2", "(Ljava/lang/String;II)V", args);	
		// Releasing the local reference after the call keeps repeated calls from piling up
		// references in the JNI local frame.
		AndroidJNI.DeleteLocalRef(args[0].l);
	
		
	}
	
	public void showPub()
	{
        if (!pub) return;
		CallAppStaticVoidMethod("showPub", "()V", null);	
		
	}		
	
	public void hidePub()
	{
        if (!pub) return;
		CallAppStaticVoidMethod("hidePub", "()V", null);	
		
	}
	
    public void changeDefaultPub(int idPub)
    {
		if (!pub) return;
		jvalue[] args = new jvalue[1];
		args[0].i = idPub;
		CallAppStaticVoidMethod("changeDefaultPub", "(I)V", args);	
    }
	
	
	
	public void initTracker(string idTracker)
	{
        if (!tracker) return;
		jvalue[] args = new jvalue[1];
		args[0].l = AndroidJNI.NewStringUTF(idTracker);
		CallAppStaticVoidMethod("initTracker", "(Ljava/lang/String;)V", args);		
		AndroidJNI.DeleteLocalRef(args[0].l);
		
	}
	
	public void track(string track)
	{
        if (!tracker) return;
		jvalue[] args = new jvalue[1];
		args[0].l = AndroidJNI.NewStringUTF(track);
		CallAppStaticVoidMethod("track", "(Ljava/lang/String;)V", args);				
		AndroidJNI.DeleteLocalRef(args[0].l);
		
	}
	
	
	
	public void initGameCenter()
	{
		if(!gameCenter) return;
		CallAppStaticVoidMethod("initGameCenter", "()V", null);			
		
    }
	 
    /// <summary>
    /// percent is passed unchanged as the int argument of submitAchievement.
    /// </summary>
    public void submitAchievement(string idAchievement, int percent)
    {
     	if(!gameCenter) return;
		jvalue[] args = new jvalue[2];
		args[0].l = AndroidJNI.NewStringUTF(idAchievement);
		args[1].i = percent;
		CallAppStaticVoidMethod("submitAchievement", "(Ljava/lang/String;I)V", args);
		AndroidJNI.DeleteLocalRef(args[0].l);
    }

    public void resetAchievement()
    {
		if(!gameCenter) return;
		CallAppStaticVoidMethod("resetAchievement", "()V", null);			
    }

    public void submitScore(string idLeaderboard, int score)
    {
     	if(!gameCenter) return;
		jvalue[] args = new jvalue[2];
		args[0].l = AndroidJNI.NewStringUTF(idLeaderboard);
		args[1].i = score;
		CallAppStaticVoidMethod("submitScore", "(Ljava/lang/String;I)V", args);
		AndroidJNI.DeleteLocalRef(args[0].l);
    }
	 

    public void showLeaderboardAchievements()
    {
		if(!gameCenter) return;
		CallAppStaticVoidMethod("showLeaderboardAchievements", "()V", null);			
    }

    public bool isGameCenterAvailable()
    {
		if(!gameCenter) return false;
		
		CallAppStaticVoidMethod("isGameCenterAvailable", "()V", null);		
		return false;
    }
	
	
	
    public void initInApp()
	{
		if(!inApp) return;
		CallAppStaticVoidMethod("initInApp", "()V", null);		
		
	}
	
	public void addInApp( string inAppIden )
    {
		if(!inApp) return;
		jvalue[] args = new jvalue[1];
		args[0].l = AndroidJNI.NewStringUTF(inAppIden);
		CallAppStaticVoidMethod("addInApp", "(Ljava/lang/String;)V", args);
		AndroidJNI.DeleteLocalRef(args[0].l);
    }
	
	
	public void startInApp()
    {
		if(!inApp) return;
		CallAppStaticVoidMethod("startInApp", "()V", null);				
		
    }
	
	/// <summary>
	/// Three strings are created and all three are freed after the call, in the same slot order as
	/// the signature.
	/// </summary>
	public void showBuyFeature( string featureID, string title, string desc )
	{	
		if(!inApp) return;
		jvalue[] args = new jvalue[3];
		args[0].l = AndroidJNI.NewStringUTF(featureID);
		args[1].l = AndroidJNI.NewStringUTF(title);
		args[2].l = AndroidJNI.NewStringUTF(desc);
		CallAppStaticVoidMethod("showBuyFeature", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", args);
		AndroidJNI.DeleteLocalRef(args[0].l);
		AndroidJNI.DeleteLocalRef(args[1].l);
		AndroidJNI.DeleteLocalRef(args[2].l);
	}
	
    public void restorePurchases()
    {
     	if(!inApp) return;
		CallAppStaticVoidMethod("restorePurchases", "()V", null);					
		
    }

	
	/// <summary>
	/// share has no feature flag, so it always calls into Java.
	/// </summary>
	public void share( string msg )
	{	
		jvalue[] args = new jvalue[1];
		args[0].l = AndroidJNI.NewStringUTF(msg);
		CallAppStaticVoidMethod("share", "(Ljava/lang/String;)V", args);
		AndroidJNI.DeleteLocalRef(args[0].l);
		
	}
	
	
	public void initCloud(){
		if(!cloud) return;
		CallAppStaticVoidMethod("initCloud", "()V", null);	
	}
	
	/// <summary>
	/// The bool goes in the z slot to match the "Z" in the signature, after the key string.
	/// </summary>
	public void saveBoolForCloud( string key, bool val ){
		if(!cloud) return;
		jvalue[] args = new jvalue[2];
		args[0].l = AndroidJNI.NewStringUTF(key);
		args[1].z = val;
		CallAppStaticVoidMethod("saveBoolForCloud", "(Ljava/lang/String;Z)V", args);
		AndroidJNI.DeleteLocalRef(args[0].l);
	}
	
	public void saveIntForCloud( string key, int val ){
		if(!cloud) return;
		jvalue[] args = new jvalue[2];
		args[0].l = AndroidJNI.NewStringUTF(key);
		args[1].i = val;
		CallAppStaticVoidMethod("saveIntForCloud", "(Ljava/lang/String;I)V", args);
		AndroidJNI.DeleteLocalRef(args[0].l);
	}
	
	public void saveStringForCloud( string key, string val ){
		if(!cloud) return;
		jvalue[] args = new jvalue[2];
		args[0].l = AndroidJNI.NewStringUTF(key);
		args[1].l = AndroidJNI.NewStringUTF(val);
		CallAppStaticVoidMethod("saveStringForCloud", "(Ljava/lang/String;Ljava/lang/String;)V", args);
		AndroidJNI.DeleteLocalRef(args[0].l);
		AndroidJNI.DeleteLocalRef(args[1].l);
	}
	
	
	
	
 	public string getPName()
    {
        return string.Empty;
    }	

    /// <summary>
    /// The null check skips the raise when nothing has subscribed.
    /// </summary>
    public void transactionOk( string idInApp )
    {
		if (InAppTransaction != null)
        	InAppTransaction(true, idInApp);
    }

    public void transactionNok( string idInApp )
    {	
		if (InAppTransaction != null)
        	InAppTransaction(false, idInApp);
    }
	
	public void changeCloudValue( string keyvalue)
	{
		if (CloudChange != null)
        	CloudChange(keyvalue);
		
	}

    /// <summary>
    /// CloudFinish takes no parameters, so handlers only learn that the change finished, not which
    /// key.
    /// </summary>
    public void finishChangeCloud( string keyvalue )
    {
		if(CloudFinish!=null)
			CloudFinish();
    }
	
	
	/// <summary>
	/// Every call looks up the class and then resolves the method by name and JNI signature, so the
	/// name and signature must match the Java side exactly. A null args array is replaced with an
	/// empty array before the call.
	/// </summary>
	public void CallAppStaticVoidMethod(string method, string sig, jvalue[] args)
	{
		IntPtr clazz;
        IntPtr method_id;



           clazz = AndroidJNI.FindClass("com/renrivan/unity/DrarevioApplication");
			
           method_id = AndroidJNI.GetStaticMethodID(clazz, method, sig);



		 if (args == null)
		 AndroidJNI.CallStaticVoidMethod(clazz, method_id, new jvalue[0]);
		else
		 AndroidJNI.CallStaticVoidMethod(clazz, method_id, args );
		
		// FindClass gives a local reference, freed here as the callers free their strings.
		AndroidJNI.DeleteLocalRef(clazz);
		
	}
}
