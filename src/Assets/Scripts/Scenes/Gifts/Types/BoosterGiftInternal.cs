/*
 * Wraps a new BoosterGift ScriptableObject so GiftSerializer can build a booster gift with no
 * arguments and read its booster type.
 */
using UnityEngine;

namespace Assets.Scripts.Scenes.Gifts.Types
{
    public sealed class BoosterGiftInternal : GiftInternal<BoosterGift>, IBoosterGift
    {
        public BoosterGiftInternal()
            : base(ScriptableObject.CreateInstance<BoosterGift>())
        {
        }

        public BoosterType BoosterType
        {
            get { return Gift.BoosterType; }
        }
    }
}
