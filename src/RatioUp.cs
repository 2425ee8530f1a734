using UnityEngine;

/// <summary>
/// Multipliers of the upgrades, each array indexed by the upgrade's level.
/// </summary>
[System.Serializable]
public class RatioUp
{
	public float[] life;
	public float[] defense;
	public float[] shield;
	public float[] attack;
}
