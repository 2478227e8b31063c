/*
 * Value types a plist entry can hold, from String to Dictionary.
 */
using System;
public enum ISD_PlistValueTypes
{
	String,
	Integer,
	Float,
	Boolean,
	Array,
	Dictionary
}
