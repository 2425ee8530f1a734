// Stand-in for the scenes and prefabs that Unity loads from the editor's asset files: registers each scene
// by name and index, and each prefab under the three resolution folders that ConfigManager picks from.
using UnityEngine;

public static class Scenes
{
	static readonly string[] listRes = { "320x480", "480x720", "640x960" };
	static readonly float[] listMul = { 1, 1.5f, 2 };

	public static void Register() {
		Engine.RegisterScene("Splash", SplashScene.Build);
		Engine.RegisterScene("MenuScene", MenuScene.Build);
		Engine.RegisterScene("LoadingScene", LoadingScene.Build);
		Engine.RegisterScene("Game", GameScene.Build);
		MenuScene.RegisterPrefabs();
		LoadingScene.RegisterPrefabs();
		GameScene.RegisterPrefabs();
	}

	public static void Prefab(string name, System.Func<float, GameObject> build) {
		for(int i=0;i<listRes.Length;++i) {
			float mul=listMul[i];
			Engine.RegisterPrefab("prefab/"+listRes[i]+"/"+name, () => build(mul));
		}
	}

	public static void Atlas(string name) {
		foreach(string res in listRes) {
			string atlas=name+"_"+res;
			Engine.RegisterPrefab("prefab/"+res+"/"+atlas, () => new GameObject(atlas));
		}
	}

	public static GameObject Camera() {
		GameObject go=new GameObject("Main Camera");
		go.tag="MainCamera";
		go.AddComponent<Camera>();
		go.AddComponent<tk2dCamera>();
		return go;
	}

	public static GameObject Child(GameObject parent, string name, Vector3 localPos) {
		GameObject go=new GameObject(name);
		go.transform.parent=parent.transform;
		go.transform.localPosition=localPos;
		return go;
	}
}
