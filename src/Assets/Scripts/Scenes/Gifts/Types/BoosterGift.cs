/*
 * A gift asset that adds boosters of one type to the player, and that stores that type next to the
 * base Gift data under "bt".
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Gifts.Types
{
	[Serializable]
	public sealed class BoosterGift : Gift, IBoosterGift
	{
		private const string _BT_KEY = "bt";

		public BoosterType BoosterType;

		/// <summary>
		/// Explicit interface member that exposes the public field to IBoosterGift readers as
		/// read-only.
		/// </summary>
		BoosterType IBoosterGift.BoosterType
		{
			get { return BoosterType; }
		}

		public override void ApplyInternal(int factor = 1)
		{
			// Adds Count times factor to the player's stock of this booster; for example, Count 2
			// with factor 3 adds 6.
			Singleton<Game>.Instance.Player.Boosters[BoosterType] += Count * factor;
		}

		public override GiftType GiftType { get { return GiftType.Booster; } }

		public override Dictionary<string, object> ToDictionary()
		{
			var returnValue = base.ToDictionary();
			// Written as a long and read back through a long unbox, so the entry must stay a boxed
			// long, not an int.
			returnValue[_BT_KEY] = (long)BoosterType;
			return returnValue;
		}

		public override void FromDictionary(Dictionary<string, object> dic)
		{
			base.FromDictionary(dic);
			BoosterType = (BoosterType)(long)dic[_BT_KEY];
		}


		public override string ToString()
		{
			return string.Format("Booster Gift : {0} {1} ", BoosterType, Count);
		}
	}
}
