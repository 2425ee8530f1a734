using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ShootShip {
	public Vector2	offset;
	public float	angle;
	public float	scale	= 1.0f;
}

[System.Serializable]
public class TypeShootShip {
	public float			speed;
	public string			laser;
	public float			damage;
	public float			rate;
	public bool				aoe;
	public float			distMaxAoe;
	public List<ShootShip>	listShoot;
}

public class ShipInfoScript : MonoBehaviour {
	public float			life;							// vie du vaisseau
	public float			shootRate;						// vitesse de tir
	
	public float			speed;							// vitesse de translation
	/// <summary>
	/// Size of the neutral zone around the touch, so the ship does not move too fast.
	/// </summary>
	public Vector2			zoneTouchNeutral;				// zone neutre pour evit de se déplacer trop vite
	
	public float			offsetVertical;			// position verticale du tir
	
	public List<TypeShootShip>	listFireShoot;
	public List<TypeShootShip>	listArcShoot;
	public List<TypeShootShip>	listMissileShoot;
	public List<TypeShootShip>	listBigLaserShoot;
	public List<TypeShootShip>	listMiniShoot;
	
	/// <summary>
	/// Base shield life, before the upgrade ratio in ShieldScript.
	/// </summary>
	public float			lifeShield;						// vie du bouclier
	
	/// <summary>
	/// A percentage of life, not an absolute amount.
	/// </summary>
	public float			lifeBonus;						// in %, vie gagnée en prenant un bonus
}
