/*
 * Keeps the ids of finished teaching parts in one process-wide list, stored in PlayerPrefs as a
 * single string joined by semicolons. The static constructor loads it once. Add, Clear and Remove
 * each rewrite and save the string right away. Ids must not contain ';' or they split apart on
 * reload. Duplicates are kept.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves
{
	public class TeachingDoneIds : ICollection<string>
	{
		public static readonly TeachingDoneIds Instanse;
		private const char _SEPARATOR = ';';
		private const string _KEY = "TeachingSetting:DoneIds";

		private static List<string> _ids;

		static TeachingDoneIds()
		{
			Instanse = new TeachingDoneIds();
		}

		private TeachingDoneIds()
		{
			// Splitting an empty stored string gives one empty element, so the list starts with a
			// Count of 1 when nothing has been saved.
			_ids = PlayerPrefs.GetString(_KEY, string.Empty).Split(_SEPARATOR).ToList();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<string> GetEnumerator()
		{
			return _ids.GetEnumerator();
		}

		public void Add(string item)
		{
			_ids.Add(item);
			PlayerPrefs.SetString(_KEY, string.Join(_SEPARATOR.ToString(), _ids.ToArray()));
			PlayerPrefs.Save();
		}

		public void Clear()
		{
			_ids.Clear();
			PlayerPrefs.SetString(_KEY, string.Join(_SEPARATOR.ToString(), _ids.ToArray()));
			PlayerPrefs.Save();
		}

		public bool Contains(string item)
		{
			return _ids.Contains(item);
		}

		public void CopyTo(string[] array, int arrayIndex)
		{
			_ids.CopyTo(array, arrayIndex);
		}

		public bool Remove(string item)
		{
			// The string is rewritten and saved only when an item was actually removed.
			if(!_ids.Remove(item)) return false;
			
			PlayerPrefs.SetString(_KEY, string.Join(_SEPARATOR.ToString(), _ids.ToArray()));
			PlayerPrefs.Save();
			return true;
		}

		public int Count { get { return _ids.Count; } }
		public bool IsReadOnly { get { return false; } }
	}
}
