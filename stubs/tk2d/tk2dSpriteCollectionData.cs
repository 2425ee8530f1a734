// Stand-in for the 2D toolkit's sprite collection, named by tk2dRuntime.ISpriteCollectionForceBuild.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
