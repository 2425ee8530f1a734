using UnityEngine;

/// <summary>
/// Goes along the line to endPos, shifted across it (to the left of the way) by
/// sinAmpl*sin(2*PI*sinOsci*progress); each move advances the given distance along the line.
/// </summary>
public class SinAction : IAction
{
	public Vector2 endPos;
	public float sinAmpl;
	public float sinOsci;
	
	Vector2 startPos;
	float dist = 0.0f;
	bool finished = false;
	
	public void init(Vector2 p)
	{
		startPos = p;
		dist = 0.0f;
		finished = false;
	}
	
	public Vector2 move(float speed)
	{
		Vector2 line = endPos - startPos;
		float length = line.magnitude;
		
		dist += speed;
		
		if(dist >= length)
		{
			finished = true;
			return endPos;
		}
		
		float progress = dist / length;
		Vector2 dir = line.normalized;
		Vector2 across = new Vector2(-dir.y, dir.x);
		
		return startPos + line * progress + across * (sinAmpl * Mathf.Sin(2 * Mathf.PI * sinOsci * progress));
	}
	
	public bool isFinished()
	{
		return finished;
	}
	
	public IAction clone()
	{
		SinAction action = new SinAction();
		action.endPos = endPos;
		action.sinAmpl = sinAmpl;
		action.sinOsci = sinOsci;
		return action;
	}
}
