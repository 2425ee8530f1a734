// Stand-in for the 2D toolkit's camera anchor: holds the camera it is anchored to.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
	public tk2dCamera tk2dCamera;
}
