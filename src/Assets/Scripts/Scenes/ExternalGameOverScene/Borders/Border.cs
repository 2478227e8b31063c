/*
 * Checks NeedLoad every frame while active. LoadingValue holds the last result, so Load runs only
 * when NeedLoad turns true after being false.
 */
using UnityEngine;

namespace Assets.Scripts.Scenes.ExternalGameOverScene.Borders
{
	public abstract class Border : MonoBehaviour
	{
		public Transform Trigger;
		public bool LoadingValue;

		protected abstract void Load();

		protected abstract bool NeedLoad();

		private void Update()
		{
			if (!NGUITools.GetActive(this))
			{
				return;
			}

			bool need = NeedLoad();
			if (need == LoadingValue)
			{
				return;
			}

			LoadingValue = need;
			if (need)
			{
				Load();
			}
		}
	}
}
