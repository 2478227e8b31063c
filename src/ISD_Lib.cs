/*
 * Serializable library entry with a name, an optional flag, and IsOpen starting true.
 */
using UnityEngine;
using System;

[Serializable]
public class ISD_Lib {

	public string Name;
	public bool IsOptional;
	public bool IsOpen = true;

}
