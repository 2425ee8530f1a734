/*
 * Holds upgrade price tables edited in the inspector, one list of prices per upgrade type, with a
 * separate Android set and star counts per pack.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PriceUpgrade
{
    public UpgradeType type;
	public List<int> price = new List<int>(); 
}

public class PriceUpgradeInfoScript : MonoBehaviour {

	public PriceUpgrade[] listPriceValue = new PriceUpgrade[10];
	public PriceUpgrade[] listPriceValueAndroid = new PriceUpgrade[10];	
	public int[] starByPack = new int[5];
}
