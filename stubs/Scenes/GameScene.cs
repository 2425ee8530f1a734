// Stand-in for the Game scene and its screen prefabs (HUD, Pause, EndScore, Warning, backgrounds), as the
// editor's asset files would hold them; positions are in pixels of the 320x480 frame times mul.
using UnityEngine;
using System.Collections.Generic;

public static partial class GameScene
{
	public static void Build() {
		GameObject generator=Resources.Load("GeneratorEnemy") as GameObject;
		Scenes.Camera();
		GameManagerScript gms=new GameObject("GameManager").AddComponent<GameManagerScript>();
		gms.listRatio=new RatioDiff[] { Ratio(0.5f, 3, 0.5f), Ratio(1, 4, 0.35f), Ratio(1.5f, 5, 0.25f) };
		gms.listRatioUp=new RatioUp();
		gms.listRatioUp.life=new float[] { 1, 1.3f, 1.6f, 2 };
		gms.listRatioUp.defense=new float[] { 1, 0.8f, 0.6f, 0.4f };
		gms.listRatioUp.shield=new float[] { 1, 1.5f, 2, 2.5f };
		gms.listRatioUp.attack=new float[] { 1, 1.25f, 1.5f, 2 };
		gms.generatorEnemy=generator;
		gms.listBG=new int[] { 0, 1, 2, 0, 1, 2, 0, 1, 2, 0 };
		gms.speedBonus=60;
		gms.damageBomb=10;
		gms.timeBossBonus=10;
	}

	static RatioDiff Ratio(float damage, int star, float lifeBonus) {
		RatioDiff ratio=new RatioDiff();
		ratio.ratioDamageEnemy=damage;
		ratio.ratioStar=star;
		ratio.ratioLifeBonus=lifeBonus;
		return ratio;
	}

	public static void RegisterPrefabs() {
		Engine.RegisterPrefab("GeneratorEnemy", () => {
			GameObject go=new GameObject("GeneratorEnemy");
			go.AddComponent<GeneratorEnemyScript>();
			return go;
		});
		foreach(string atlas in new string[] { "GameCollection", "ShipCollection", "Animation", "BtnCollection", "Boss0Collection" })
			Scenes.Atlas(atlas);
		for(int i=0;i<3;++i) {
			int id=i;
			Scenes.Prefab("BG"+id, mul => Background(id, mul));
		}
		Scenes.Prefab("HUD", Hud);
		Scenes.Prefab("Pause", Pause);
		Scenes.Prefab("EndScore", EndScore);
		Scenes.Prefab("Warning", mul => {
			GameObject go=Sprite(null, "Warning", 0, 0);
			tk2dTextMesh text=Text(go, "WarningText", 0, 0, "Warning");
			text.gameObject.AddComponent<TranslationText>();
			go.AddComponent<WarningScript>().warning=text;
			return go;
		});
		RegisterShip();
		RegisterEnemies();
	}

	// Loads a prefab of the same resolution folder; called before the caller makes its own objects.
	static GameObject Asset(string name, float mul) {
		string res=mul==1 ? "320x480" : mul==2 ? "640x960" : "480x720";
		return Resources.Load("prefab/"+res+"/"+name) as GameObject;
	}

	static GameObject Node(GameObject parent, string name, float x, float y) {
		if(parent==null) {
			GameObject go=new GameObject(name);
			go.transform.localPosition=new Vector3(x, y, 0);
			return go;
		}
		return Scenes.Child(parent, name, new Vector3(x, y, 0));
	}

	static GameObject Sprite(GameObject parent, string name, float x, float y) {
		GameObject go=Node(parent, name, x, y);
		go.AddComponent<Renderer>();
		go.AddComponent<tk2dSprite>();
		return go;
	}

	public static tk2dTextMesh Text(GameObject parent, string name, float x, float y, string text) {
		GameObject go=Node(parent, name, x, y);
		go.AddComponent<Renderer>();
		tk2dTextMesh mesh=go.AddComponent<tk2dTextMesh>();
		mesh.text=text;
		return mesh;
	}

	static BoxCollider Box(GameObject go, float w, float h) {
		BoxCollider box=go.AddComponent<BoxCollider>();
		box.size=new Vector3(w, h, 1);
		return box;
	}

	static tk2dButton Button(GameObject parent, string name, float x, float y, float w, float h) {
		GameObject go=Sprite(parent, name, x, y);
		Box(go, w, h);
		return go.AddComponent<tk2dButton>();
	}

	static GameObject Background(int id, float mul) {
		GameObject go=new GameObject("BG"+id);
		ParallaxScript parallax=go.AddComponent<ParallaxScript>();
		parallax.bg=Sprite(go, "Sky", 160*mul, 240*mul);
		parallax.bg.transform.localScale=new Vector3(320*mul, 480*mul, 1);
		GameObject[] listElem=new GameObject[4];
		for(int i=0;i<4;++i) {
			listElem[i]=Sprite(go, "Piece"+(i+1), 0, 0);
			listElem[i].transform.localScale=new Vector3((40+20*i)*mul, (40+20*i)*mul, 1);
		}
		parallax.elem01=listElem[0];
		parallax.elem02=listElem[1];
		parallax.elem03=listElem[2];
		parallax.elem04=listElem[3];
		Node(go, "Anchor", 0, 0).AddComponent<tk2dCameraAnchor>();
		return go;
	}

	static GameObject Hud(float mul) {
		GameObject go=new GameObject("HUD");
		go.tag="HUD";
		HudScript hud=go.AddComponent<HudScript>();
		GameObject top=Node(go, "AnchorTop", 0, 480*mul);
		GameObject bottom=Node(go, "AnchorBottom", 0, 0);
		top.AddComponent<tk2dCameraAnchor>();
		bottom.AddComponent<tk2dCameraAnchor>();
		hud.listAnchor=new List<GameObject> { top, bottom };
		hud.textScore=Text(top, "Score", 8*mul, -14*mul, "000000000").gameObject;
		hud.life=Sprite(top, "LifeFrame", 110*mul, -14*mul);
		hud.lifeLife=Sprite(hud.life, "LifeBar", 0, 0);
		hud.lifeShieldBar=Sprite(hud.life, "ShieldBar", 0, -6*mul);
		hud.lifeShieldBar.transform.localScale=new Vector3(0, 1, 1);
		hud.nbLifeTxt=Text(top, "NbLife", 200*mul, -14*mul, "");
		hud.btnPause=Button(top, "Pause", 296*mul, -22*mul, 40*mul, 40*mul).gameObject;
		hud.bomb=Button(bottom, "Bomb", 288*mul, 32*mul, 48*mul, 48*mul);
		hud.nbBombTxt=Text(bottom, "NbBomb", 288*mul, 64*mul, "");
		hud.rateBomb=1;
		hud.cadrePrimary=Sprite(bottom, "CadrePrimary", 24*mul, 24*mul);
		hud.fire=Sprite(bottom, "IconFire", 24*mul, 24*mul);
		hud.arc=Sprite(bottom, "IconArc", 24*mul, 24*mul);
		hud.bigLaser=Sprite(bottom, "IconBigLaser", 24*mul, 24*mul);
		hud.lvlPrimary=Text(bottom, "LvlPrimary", 24*mul, 48*mul, "");
		hud.cadreSecondary=Sprite(bottom, "CadreSecondary", 64*mul, 24*mul);
		hud.missile=Sprite(bottom, "IconMissile", 64*mul, 24*mul);
		hud.lvlSecondary=Text(bottom, "LvlSecondary", 64*mul, 48*mul, "");
		hud.splashWhite=Sprite(go, "SplashWhite", 160*mul, 240*mul);
		return go;
	}

	static GameObject Pause(float mul) {
		GameObject go=new GameObject("PauseLayer");
		PauseScript pause=go.AddComponent<PauseScript>();
		Text(go, "PauseTitle", 0, 120*mul, "Pause").gameObject.AddComponent<TranslationText>();
		pause.btnResume=Button(go, "Resume", 0, 50*mul, 140*mul, 40*mul).gameObject;
		pause.btnExit=Button(go, "Exit", 0, 0, 140*mul, 40*mul).gameObject;
		pause.btnMoreGames=Button(go, "MoreGames", 0, -50*mul, 140*mul, 40*mul).gameObject;
		return go;
	}

	static GameObject EndScore(float mul) {
		GameObject go=new GameObject("EndScoreLayer");
		EndScoreScript end=go.AddComponent<EndScoreScript>();
		end.stageClear=Text(go, "StageClear", 160*mul, 390*mul, "");
		end.timeTxt=Text(go, "Time", 160*mul, 330*mul, "");
		end.nbStarTxt=Text(go, "Stars", 160*mul, 290*mul, "");
		end.scoreTxt=Text(go, "FinalScore", 160*mul, 250*mul, "");
		GameObject total=Node(go, "TotalStarsBox", 160*mul, 200*mul);
		end.textTotalStars=Text(total, "TotalStars", 0, 0, "");
		end.iconTotalStars=Sprite(total, "IconTotalStars", 0, 0);
		end.retry=Button(go, "Retry", 40*mul, 120*mul, 56*mul, 40*mul);
		end.upgrade=Button(go, "Upgrade", 120*mul, 120*mul, 56*mul, 40*mul);
		end.home=Button(go, "Home", 200*mul, 120*mul, 56*mul, 40*mul);
		end.next=Button(go, "Next", 280*mul, 120*mul, 56*mul, 40*mul);
		end.nextBtn=end.next.gameObject;
		end.listBtn=new GameObject[] { end.retry.gameObject, end.upgrade.gameObject, end.home.gameObject, end.nextBtn };
		return go;
	}
}
