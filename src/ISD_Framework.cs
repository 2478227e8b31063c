/*
 * Serializable framework entry with a name, an optional flag, and IsOpen starting true.
 */
using System;

[Serializable]
public class ISD_Framework
{
	public string Name;
	public bool IsOptional;
	public bool IsOpen = true;
}
