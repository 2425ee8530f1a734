using UnityEngine;

/// <summary>
/// Quadratic curve from the start through the pull of ptControl to endPos; each move goes about
/// the given distance along it, by the curve's slope at the middle of the step.
/// </summary>
public class BezierAction : IAction
{
	public Vector2 endPos;
	public Vector2 ptControl;
	
	Vector2 startPos;
	float t = 0.0f;
	bool finished = false;
	
	public void init(Vector2 p)
	{
		startPos = p;
		t = 0.0f;
		finished = false;
	}
	
	Vector2 tangent(float u)
	{
		return (ptControl - startPos) * (2 * (1 - u)) + (endPos - ptControl) * (2 * u);
	}
	
	public Vector2 move(float speed)
	{
		float d = tangent(t).magnitude;
		if(d > 0)
			d = tangent(t + speed / d / 2).magnitude;
		
		t += (d > 0) ? speed / d : 1;
		
		if(t >= 1)
		{
			finished = true;
			return endPos;
		}
		
		return startPos * ((1 - t) * (1 - t)) + ptControl * (2 * (1 - t) * t) + endPos * (t * t);
	}
	
	public bool isFinished()
	{
		return finished;
	}
	
	public IAction clone()
	{
		BezierAction action = new BezierAction();
		action.endPos = endPos;
		action.ptControl = ptControl;
		return action;
	}
}
