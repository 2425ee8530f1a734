using UnityEngine;

/// <summary>
/// Turns about center by angle degrees (positive is anticlockwise), each move going the given
/// distance along the arc, while the distance to center goes from the start's to start*trans.
/// </summary>
public class RotAction : IAction
{
	public float angle;
	public Vector2 center;
	public float trans;
	
	float angleStart;
	float radiusStart;
	float turned = 0.0f;
	bool finished = false;
	
	public void init(Vector2 p)
	{
		Vector2 v = p - center;
		radiusStart = v.magnitude;
		angleStart = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
		turned = 0.0f;
		finished = false;
	}
	
	public Vector2 move(float speed)
	{
		float total = Mathf.Abs(angle);
		float radius = radiusStart + (radiusStart * trans - radiusStart) * (total > 0 ? turned / total : 1);
		
		turned += speed / radius * Mathf.Rad2Deg;
		
		if(!(turned < total))
		{
			turned = total;
			finished = true;
		}
		
		float progress = total > 0 ? turned / total : 1;
		radius = radiusStart + (radiusStart * trans - radiusStart) * progress;
		float a = (angleStart + Mathf.Sign(angle) * turned) * Mathf.Deg2Rad;
		
		return center + new Vector2(Mathf.Cos(a), Mathf.Sin(a)) * radius;
	}
	
	public bool isFinished()
	{
		return finished;
	}
	
	public IAction clone()
	{
		RotAction action = new RotAction();
		action.angle = angle;
		action.center = center;
		action.trans = trans;
		return action;
	}
}
