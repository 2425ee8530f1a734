// Stand-in for the 2D toolkit's button: the player's tap presses it and it raises ButtonPressedEvent.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonPressedEvent;

	public void Press() {
		if(ButtonPressedEvent!=null)
			ButtonPressedEvent(this);
	}
}
