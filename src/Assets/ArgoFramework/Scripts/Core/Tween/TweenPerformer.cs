/*
 * Builds a table of ease functions once, when the class is first used. Each named 0..1 curve is
 * wrapped into In, Out, InOut and OutIn variants and stored under the EaseType whose name is the
 * curve name plus that suffix. Every stored function takes (time, start, end, duration) and
 * returns start plus the span times the curve of time / duration, so callers look an ease up by
 * type and call it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Tween
{
    /// <summary>
    /// The ease functions by type. Each XIn curve is a normalized f(x) on 0..1; XOut is 1 - f(1 - x), and
    /// XInOut / XOutIn join the two halves.
    /// </summary>
    public static class TweenPerformer
    {
        public static readonly EaseFunction Linear = (time, start, end, duration) => start + (end - start) * time / duration;

        /// <summary>
        /// Static field initializers run in textual order, so Linear is already set when
        /// CreateEases reads it for the Undefined and Linear entries.
        /// </summary>
        public static readonly Dictionary<EaseType, EaseFunction> Ease = CreateEases();

        private static Dictionary<EaseType, EaseFunction> CreateEases()
        {
            var ins = new Dictionary<string, Func<float, float>>
            {
                { "Quad", x => x * x },
                { "Cubic", x => x * x * x },
                { "Quart", x => x * x * x * x },
                { "Quint", x => x * x * x * x * x },
                { "Expo", x => x <= 0f ? 0f : Mathf.Pow(2f, 10f * (x - 1f)) },
                { "Circ", x => 1f - Mathf.Sqrt(1f - x * x) },
                { "Sine", x => 1f - Mathf.Cos(x * Mathf.PI / 2f) },
                { "Elastic", x => x <= 0f || x >= 1f ? x : -Mathf.Pow(2f, 10f * (x - 1f)) * Mathf.Sin((x - 1.075f) * 2f * Mathf.PI / 0.3f) },
                { "Bounce", x => 1f - BounceOut(1f - x) },
                { "Back", x => x * x * (2.70158f * x - 1.70158f) }
            };
            var eases = new Dictionary<EaseType, EaseFunction> { { EaseType.Undefined, Linear }, { EaseType.Linear, Linear } };
            foreach (var pair in ins)
            {
                var easeIn = pair.Value;
                // easeIn is copied into a local on each pass, so every lambda built in this pass
                // captures this pass's curve.
                Func<float, float> easeOut = x => 1f - easeIn(1f - x);
                Add(eases, pair.Key + "In", easeIn);
                Add(eases, pair.Key + "Out", easeOut);
                // Example for Quad: x = 0.25 gives easeIn(0.5) / 2 = 0.125, and x = 0.75 gives 0.5
                // + easeOut(0.5) / 2 = 0.5 + 0.75 / 2 = 0.875.
                Add(eases, pair.Key + "InOut", x => x < 0.5f ? easeIn(2f * x) / 2f : 0.5f + easeOut(2f * x - 1f) / 2f);
                Add(eases, pair.Key + "OutIn", x => x < 0.5f ? easeOut(2f * x) / 2f : 0.5f + easeIn(2f * x - 1f) / 2f);
            }
            return eases;
        }

        private static void Add(Dictionary<EaseType, EaseFunction> eases, string name, Func<float, float> curve)
        {
            // Enum.Parse throws if a composed name such as QuadOutIn has no EaseType member, so
            // every key in the curve table needs all four of its variants in the enum.
            eases[(EaseType)Enum.Parse(typeof(EaseType), name)] =
                (time, start, end, duration) => start + (end - start) * curve(time / duration);
        }

        private static float BounceOut(float x)
        {
            if (x < 1f / 2.75f)
            {
                return 7.5625f * x * x;
            }
            if (x < 2f / 2.75f)
            {
                x -= 1.5f / 2.75f;
                return 7.5625f * x * x + 0.75f;
            }
            if (x < 2.5f / 2.75f)
            {
                x -= 2.25f / 2.75f;
                return 7.5625f * x * x + 0.9375f;
            }
            x -= 2.625f / 2.75f;
            return 7.5625f * x * x + 0.984375f;
        }
    }
}
