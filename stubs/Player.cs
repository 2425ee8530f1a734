// Stand-in for the Unity player: Main registers the scenes, loads the first, and turns typed commands into
// touches, keys, pauses and frames.
using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Player
{
	public static int Main(string[] args) {
		int width=640, height=960;
		for(int i=0;i+1<args.Length;++i)
			if(args[i]=="--screen") {
				string[] wh=args[i+1].Split('x');
				width=int.Parse(wh[0]);
				height=int.Parse(wh[1]);
			}
		Boot(width, height);
		string line;
		while(!Engine.QuitAsked && (line=Console.ReadLine())!=null)
			if(!Command(line))
				break;
		return 0;
	}

	public static void Boot(int width, int height) {
		// The engine's runtime read numbers in the invariant culture, as the level files are written.
		CultureInfo.DefaultThreadCurrentCulture=CultureInfo.InvariantCulture;
		Thread.CurrentThread.CurrentCulture=CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.ScreenWidth=width;
		Engine.ScreenHeight=height;
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.LoadPending();
	}

	// One player command; false once the game is to end.
	public static bool Command(string line) {
		string[] w=line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if(w.Length==0 || w[0].StartsWith("#"))
			return !Engine.QuitAsked;
		switch(w[0]) {
		case "wait":
			Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
			break;
		case "tap":
			tap(line.Trim().Substring(3).Trim());
			break;
		case "touch":
			Engine.MouseDown=true;
			Engine.MousePosition=new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0);
			break;
		case "release":
			Engine.MouseDown=false;
			break;
		case "back":
			Engine.PressEscape();
			break;
		case "sleep":
			Engine.ApplicationPause(true);
			break;
		case "wake":
			Engine.ApplicationPause(false);
			break;
		case "quit":
			Engine.QuitAsked=true;
			break;
		default:
			Engine.Print("[?] unknown command: "+line.Trim());
			break;
		}
		return !Engine.QuitAsked;
	}

	static void tap(string name) {
		GameObject go=Engine.FindActive(name);
		tk2dButton btn=go==null ? null : go.GetComponent<tk2dButton>();
		if(btn==null)
			Engine.Print("[tap] "+name+" is not there");
		else if(!btn.enabled)
			Engine.Print("[tap] "+name+" is not enabled");
		else {
			try {
				btn.Press();
			} catch(Exception e) {
				Engine.ReportError(e, "tap "+name);
			}
		}
	}
}
