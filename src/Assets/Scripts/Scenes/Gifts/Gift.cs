/*
 * Defines the base asset for a gift, holding its drop chance, count and video factor, and exposing
 * them through the chance and gift interfaces. Subclasses apply the reward through ApplyInternal
 * with a multiplier. ApplySelf applies it with factor 1, and ApplyAdditional applies it with
 * VideoFactor - 1, so together they total VideoFactor. The three fields round-trip through a
 * short-key dictionary.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.Scripts.Scenes;
using UnityEngine;

namespace Assets.Scripts.Scenes.Gifts
{
    public abstract class Gift : ScriptableObject, IChanceProvider, IVarSerializable, IGift
    {
        /// <summary>
        /// The Range attribute limits only the inspector slider, not values set in code or loaded
        /// from a dictionary.
        /// </summary>
        [Range(0, 100)] public float Chance;
        public int Count;
        public abstract void ApplyInternal(int factor = 1);
        public abstract GiftType GiftType { get; }
        public int VideoFactor = 1;

        float IChanceProvider.Chance { get { return Chance; } }
        int IGift.Count { get { return Count; } }
        int IGift.VideoFactor { get { return VideoFactor; } }

        public void ApplySelf()
        {
            ApplyInternal();
        }

        public void ApplyAdditional()
        {
            // With VideoFactor 3 the extra application uses factor 2, giving 3 in total with
            // ApplySelf. The default of 1 passes 0.
            ApplyInternal(VideoFactor - 1);
        }

        private const string _CH_KEY = "ch";
        private const string _CO_KEY = "co";
        private const string _VF_KEY = "vf";

        public virtual Dictionary<string, object> ToDictionary()
        {
            var result = new Dictionary<string, object>();
            result[_CH_KEY] = (double)Chance;
            result[_CO_KEY] = (long)Count;
            result[_VF_KEY] = (long)VideoFactor;
            return result;
        }

        public virtual void FromDictionary(Dictionary<string, object> dic)
        {
            // Chance goes through Convert, so any numeric type is accepted. Count and VideoFactor
            // are unboxed as long, so those entries must hold a boxed long or the cast throws.
            Chance = Convert.ToSingle(dic[_CH_KEY]);
            Count = (int)(long)dic[_CO_KEY];
            VideoFactor = (int)(long)dic[_VF_KEY];
        }
    }
}
