// Stand-in for the 2D toolkit's sprite: only its tint, which the scripts set and read.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color=Color.white;
}
