using UnityEngine;

/// <summary>
/// Straight line to endPos at the speed given to each move; the last move lands on endPos exactly.
/// </summary>
public class LinearAction : IAction
{
	public Vector2 endPos;
	
	Vector2 pos;
	bool finished = false;
	
	public void init(Vector2 p)
	{
		pos = p;
		finished = false;
	}
	
	public Vector2 move(float speed)
	{
		Vector2 delta = endPos - pos;
		
		if(delta.sqrMagnitude <= speed * speed)
		{
			pos = endPos;
			finished = true;
		}
		else
			pos += delta.normalized * speed;
		
		return pos;
	}
	
	public bool isFinished()
	{
		return finished;
	}
	
	public IAction clone()
	{
		LinearAction action = new LinearAction();
		action.endPos = endPos;
		return action;
	}
}
