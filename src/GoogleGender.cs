/*
 * Gender values. Unknown is zero, so it is the default value.
 */
using UnityEngine;
public enum GoogleGender
{
	Unknown,
	Male,
	Female
}
