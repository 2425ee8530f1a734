// Stand-in for the menu scene of the editor's asset files: the scene (camera and the object with CreateMenuScript),
// the Tuto* upgrade previews and the empty menu atlases, built in code. The Menu prefab is in MenuPanels.cs.
using UnityEngine;

public static partial class MenuScene
{
	public static void Build() {
		Scenes.Camera();
		new GameObject("CreateMenu").AddComponent<CreateMenuScript>();
	}

	public static void RegisterPrefabs() {
		Scenes.Prefab("Menu", buildMenu);
		Scenes.Prefab("TutoShield", buildTutoShield);
		Scenes.Prefab("TutoLife", buildTutoLife);
		Scenes.Prefab("TutoNbBomb", mul => buildTutoCount("TutoNbBomb", "BombCount", mul));
		Scenes.Prefab("TutoNbLife", mul => buildTutoCount("TutoNbLife", "LivesCount", mul));
		Scenes.Prefab("TutoArc", buildTutoArc);
		Scenes.Prefab("TutoBigLaser", buildTutoBigLaser);
		Scenes.Prefab("TutoFire", buildTutoFire);
		Scenes.Prefab("TutoMissile", buildTutoMissile);
		Scenes.Atlas("Animation");
		Scenes.Atlas("BtnCollection");
		Scenes.Atlas("MenuCollection");
		Scenes.Atlas("ShipCollection");
	}

	// Positions are given in the 320x480 frame and scaled by the res multiplier.
	static GameObject child(GameObject parent, string name, float x, float y, float mul) {
		return Scenes.Child(parent, name, new Vector3(x*mul, y*mul, 0));
	}

	static GameObject shown(GameObject parent, string name, float x, float y, float mul) {
		GameObject go=child(parent, name, x, y, mul);
		go.AddComponent<Renderer>();
		return go;
	}

	static tk2dSprite sprite(GameObject parent, string name, float x, float y, float mul) {
		return shown(parent, name, x, y, mul).AddComponent<tk2dSprite>();
	}

	static tk2dTextMesh text(GameObject parent, string name, float x, float y, float mul, string txt) {
		tk2dTextMesh t=shown(parent, name, x, y, mul).AddComponent<tk2dTextMesh>();
		t.text=txt;
		return t;
	}

	// A fixed caption: the mesh holds the key that TranslationText swaps for its text.
	static tk2dTextMesh caption(GameObject parent, string name, float x, float y, float mul, string key) {
		tk2dTextMesh t=text(parent, name, x, y, mul, key);
		t.gameObject.AddComponent<TranslationText>();
		return t;
	}

	static tk2dButton button(GameObject parent, string name, float x, float y, float mul, bool animated=false) {
		GameObject go=shown(parent, name, x, y, mul);
		if(animated)
			go.AddComponent<tk2dAnimatedSprite>();
		else
			go.AddComponent<tk2dSprite>();
		return go.AddComponent<tk2dButton>();
	}

	static GameObject buildTutoShield(float mul) {
		GameObject go=new GameObject("TutoShield");
		go.AddComponent<Renderer>();
		go.AddComponent<tk2dSprite>();
		go.AddComponent<BoxCollider>().size=new Vector3(80*mul, 80*mul, 1);
		go.AddComponent<TestScript>();
		return go;
	}

	static GameObject buildTutoLife(float mul) {
		GameObject go=new GameObject("TutoLife");
		TutoLifeScript s=go.AddComponent<TutoLifeScript>();
		s.container=child(go, "LifeBar", 0, 0, mul);
		sprite(s.container, "LifeFill", 0, 0, mul);
		return go;
	}

	static GameObject buildTutoCount(string name, string countName, float mul) {
		GameObject go=new GameObject(name);
		sprite(go, countName+"Icon", -15, 0, mul);
		tk2dTextMesh t=text(go, countName, 15, 0, mul, "X 1");
		if(name=="TutoNbBomb")
			go.AddComponent<TutoNbBombScript>().txt=t;
		else
			go.AddComponent<TutoNbLifeScript>().txt=t;
		return go;
	}

	static GameObject[] shots(GameObject go, string name, int nb, float mul) {
		GameObject[] list=new GameObject[nb];
		for(int i=0;i<nb;++i) {
			list[i]=sprite(go, name+i, 0, 0, mul).gameObject;
		}
		return list;
	}

	static GameObject buildTutoArc(float mul) {
		GameObject go=new GameObject("TutoArc");
		sprite(go, "ArcShip", 0, 0, mul);
		go.AddComponent<TutoArcScript>().listArc=shots(go, "Arc", 3, mul);
		return go;
	}

	static GameObject buildTutoFire(float mul) {
		GameObject go=new GameObject("TutoFire");
		sprite(go, "FireShip", 0, 0, mul);
		go.AddComponent<TutoFireScript>().listFire=shots(go, "Fire", 6, mul);
		return go;
	}

	static GameObject buildTutoMissile(float mul) {
		GameObject go=new GameObject("TutoMissile");
		sprite(go, "MissileShip", 0, 0, mul);
		go.AddComponent<TutoMissileScript>().listMissile=shots(go, "Missile", 3, mul);
		return go;
	}

	static GameObject buildTutoBigLaser(float mul) {
		GameObject go=new GameObject("TutoBigLaser");
		sprite(go, "BigLaserShip", 0, 0, mul);
		TutoBigLaserScript s=go.AddComponent<TutoBigLaserScript>();
		s.container=child(go, "BigLaserBeam", 0, 20, mul);
		s.bigLaser=shown(s.container, "BigLaser", 0, 0, mul);
		s.storm=shown(s.container, "Storm", 0, 0, mul);
		return go;
	}
}
