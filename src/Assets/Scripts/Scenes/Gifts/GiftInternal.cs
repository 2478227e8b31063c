/*
 * Wraps a gift and forwards every member to it: chance, count, video factor, both apply methods,
 * gift type, dictionary serialization and ToString. Subclasses supply the wrapped gift through the
 * protected constructor and may override the two serialization methods.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;

namespace Assets.Scripts.Scenes.Gifts
{
    public abstract class GiftInternal<TGift> : IChanceProvider, IVarSerializable, IGift
        where TGift : IGift
    {
        /// <summary>
        /// Set once in the constructor, and every member reads through it.
        /// </summary>
        protected readonly TGift Gift;

        protected GiftInternal(TGift gift)
        {
            Gift = gift;
        }

        public float Chance { get { return Gift.Chance; } }
        public int Count { get { return Gift.Count; } }
        public int VideoFactor { get { return Gift.VideoFactor; } }

        public void ApplySelf()
        {
            Gift.ApplySelf();
        }

        public void ApplyAdditional()
        {
            Gift.ApplyAdditional();
        }

        public GiftType GiftType { get { return Gift.GiftType; } }

        /// <summary>
        /// By default the wrapped gift's own dictionary is returned unchanged. Overrides can add to
        /// it.
        /// </summary>
        public virtual Dictionary<string, object> ToDictionary()
        {
            return Gift.ToDictionary();
        }

        public virtual void FromDictionary(Dictionary<string, object> dic)
        {
            Gift.FromDictionary(dic);
        }

        public override string ToString()
        {
            return Gift.ToString();
        }
    }
}
