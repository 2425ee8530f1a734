// Stand-in for the LoadingScene scene and its Loading prefab, as the editor's asset files would hold them.
using UnityEngine;

public static class LoadingScene
{
	public static void Build() {
		Scenes.Camera();
		new GameObject("LoadingManager").AddComponent<LoadingScript>();
	}

	public static void RegisterPrefabs() {
		Scenes.Prefab("Loading", mul => {
			GameObject go=new GameObject("Loading");
			GameScene.Text(go, "LoadingText", 0, 0, "");
			return go;
		});
	}
}
