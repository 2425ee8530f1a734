using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One &lt;object&gt; of a level file: what spawns (type, id), when, where, how many and how it moves.
/// </summary>
[System.Serializable]
public class ObjectInfo
{
	public string type;
	public string id;
	public float time;
	public Vector3 pos;
	public float rate;
	public int nb;
	
	public List<IAction> listMvt = new List<IAction>();
}
