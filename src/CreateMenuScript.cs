/*
 * Builds the menu scene by instantiating, at the origin and in this order, four atlas prefabs
 * suffixed with the current resolution tier, then the Menu prefab from the tier folder.
 */
using UnityEngine;

public class CreateMenuScript : MonoBehaviour {
	void Start () {
		Instantiate(ConfigManager.Instance.GetPrefabAtlas("Animation"), Vector3.zero, Quaternion.identity);
		Instantiate(ConfigManager.Instance.GetPrefabAtlas("BtnCollection"), Vector3.zero, Quaternion.identity);
		Instantiate(ConfigManager.Instance.GetPrefabAtlas("MenuCollection"), Vector3.zero, Quaternion.identity);
		Instantiate(ConfigManager.Instance.GetPrefabAtlas("ShipCollection"), Vector3.zero, Quaternion.identity);
		
		Instantiate(ConfigManager.Instance.GetPrefab("Menu"), Vector3.zero, Quaternion.identity);
	}
}
