// Stand-in for the 2D toolkit's camera, which the scenes put beside Camera and the anchors point at.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
}
