using UnityEngine;

/// <summary>
/// Tuning of one difficulty: damage taken from enemies, stars a pickup gives, share of life a health bonus gives.
/// </summary>
[System.Serializable]
public class RatioDiff
{
	public float ratioDamageEnemy;
	public int ratioStar;
	public float ratioLifeBonus;
}
