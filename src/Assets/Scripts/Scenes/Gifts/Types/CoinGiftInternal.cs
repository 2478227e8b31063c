/*
 * Wraps a new CoinGift instance so it can be built without arguments.
 */
using UnityEngine;

namespace Assets.Scripts.Scenes.Gifts.Types
{
	public sealed class CoinGiftInternal : GiftInternal<CoinGift>, ICoinGift
	{
		public CoinGiftInternal()
			: base(ScriptableObject.CreateInstance<CoinGift>())
		{
		}
	}
}
