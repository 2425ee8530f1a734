// Stand-in for the 2D toolkit's animated sprite: Play keeps the name of the clip it was asked for.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public string CurrentClipName { get; private set; }

	public void Play(string name) {
		CurrentClipName=name;
	}
}
