/*
 * Swaps the attached text mesh's key for TextManager's text at Start, then commits it.
 */
using UnityEngine;

public class TranslationText : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		tk2dTextMesh tk2dText = GetComponent<tk2dTextMesh>();
		tk2dText.text = TextManager.GetText(tk2dText.text);
		tk2dText.Commit();
	
	}
}
