using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.VarServers.Serialization
{
	/// <summary>
	/// Builds IVarSerializable objects (and curves) from their dictionaries and lists, and back.
	/// </summary>
	public static class VarSerializableUtils
	{
		public static T FromDictionary<T> (this Dictionary<string, object> dic, Func<T> create) where T : IVarSerializable
		{
			var result = create ();
			result.FromDictionary (dic);
			return result;
		}

		public static T FromDictionary<T> (this Dictionary<string, object> dic) where T : IVarSerializable, new()
		{
			return dic.FromDictionary (() => new T ());
		}

		public static List<object> ToObjectList<T> (this List<T> list) where T : IVarSerializable
		{
			return list.ConvertAll (item => (object)item.ToDictionary ());
		}

		public static List<T> FromObjectList<T> (this List<object> list) where T : IVarSerializable, new()
		{
			return list.ConvertAll (item => ((Dictionary<string, object>)item).FromDictionary<T> ());
		}

		/// <summary>
		/// A curve as a list of keys {t: time, v: value, i: in tangent, o: out tangent}.
		/// </summary>
		public static List<object> ToList (this AnimationCurve curve)
		{
			return curve.keys.Select (k => (object)new Dictionary<string, object> {
				{ "t", (double)k.time }, { "v", (double)k.value }, { "i", (double)k.inTangent }, { "o", (double)k.outTangent }
			}).ToList ();
		}

		public static AnimationCurve FromList (this List<object> list)
		{
			return new AnimationCurve (list.Cast<Dictionary<string, object>> ().Select (d => new Keyframe (Convert.ToSingle (d ["t"]),
				Convert.ToSingle (d ["v"]), Convert.ToSingle (d ["i"]), Convert.ToSingle (d ["o"]))).ToArray ());
		}
	}
}
