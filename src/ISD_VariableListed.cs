/*
 * Serializable plist entry holding a Type tag, separate integer, float, string and boolean value
 * slots, and a dictionary key.
 */
using System;

[Serializable]
public class ISD_VariableListed {
	

	public ISD_PlistValueTypes Type;

	public int IntegerValue;
	public float FloatValue;

	public bool IsOpen = true;
	public string DictKey = string.Empty;
	public string StringValue = string.Empty;
	public bool BooleanValue = true;
}
