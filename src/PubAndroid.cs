/*
 * Serializable record pairing an identifier with an AdType and horizontal and vertical AdPos
 * values.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class PubAndroid
{
	public string identifier;
	public AdType type;
	public AdPos posX;
	public AdPos posY;
}
