using UnityEngine;

/// <summary>
/// Stays where it started for timePause seconds, counted a fixed step a move.
/// </summary>
public class PauseAction : IAction
{
	public float timePause;
	
	Vector2 pos;
	float time = 0.0f;
	
	public void init(Vector2 p)
	{
		pos = p;
		time = 0.0f;
	}
	
	public Vector2 move(float speed)
	{
		time += Time.fixedDeltaTime;
		return pos;
	}
	
	public bool isFinished()
	{
		// A small margin, so a sum of fixed steps that falls a hair short still ends on time.
		return time >= timePause - 0.001f;
	}
	
	public IAction clone()
	{
		PauseAction action = new PauseAction();
		action.timePause = timePause;
		return action;
	}
}
