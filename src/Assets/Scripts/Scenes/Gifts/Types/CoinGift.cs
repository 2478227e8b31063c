/*
 * A gift that adds Count times factor to the player's coin total and keeps the base dictionary
 * format unchanged.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.Scripts.Scenes.Gifts.Types
{
    public sealed class CoinGift : Gift, ICoinGift
    {
        public override void ApplyInternal(int factor = 1)
        {
            Singleton<Game>.Instance.Player.CoinsCount += Count * factor;
        }

        public override GiftType GiftType { get { return GiftType.Coin; } }
    }
}
