/*
 * Serializable record of one pub placement: identifier, iPad flag, size and position.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

[Serializable]
public class Pub
{
	public string identifier;
	public bool isiPad;
	public int width;
	public int height;
	public int x;
	public int y;
}
