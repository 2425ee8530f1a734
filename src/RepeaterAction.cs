/*
 * Chains its child actions as one: it plays listMvt in order, going round the list nb times, and
 * initialises each child from the position where the one before it stopped.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays listMvt nb times in a row, each action starting where the one before it ended.
/// </summary>
public class RepeaterAction : IAction
{
	public int nb;
	public List<IAction> listMvt = new List<IAction>();
	
	Vector2 pos;
	int index = 0;
	int count = 0;
	
	public void init(Vector2 p)
	{
		pos = p;
		index = 0;
		count = 0;
		
		if(listMvt.Count > 0)
			listMvt[0].init(pos);
	}
	
	public Vector2 move(float speed)
	{
		if(isFinished())
			return pos;
		
		pos = listMvt[index].move(speed);
		
		if(listMvt[index].isFinished())
		{
			index++;
			if(index >= listMvt.Count)
			{
				index = 0;
				count++;
			}
			
			if(count < nb)
				listMvt[index].init(pos);
		}
		
		return pos;
	}
	
	public bool isFinished()
	{
		// With nb zero or less, or an empty list, it is done from the start and move returns the
		// start position.
		return count >= nb || listMvt.Count == 0;
	}
	
	public IAction clone()
	{
		RepeaterAction action = new RepeaterAction();
		action.nb = nb;
		foreach(IAction mvt in listMvt)
			action.listMvt.Add(mvt.clone());
		return action;
	}
}
