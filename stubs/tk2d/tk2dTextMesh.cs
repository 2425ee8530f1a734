// Stand-in for the 2D toolkit's text mesh: Commit shows the text as a printed line.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text="";
	public Color color=Color.white;

	public void Commit() {
		Engine.Print("[text] "+gameObject.name+": "+text);
	}
}
