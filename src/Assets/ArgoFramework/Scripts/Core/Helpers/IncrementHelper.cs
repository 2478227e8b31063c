/*
 * Runs as a coroutine that counts a value from one number to another, calling a setter and playing
 * a sound at each shown step. IncrementContext stages are used in sequence order and set the
 * sound, how many values each step covers, and the pause after it. The next stage takes over once
 * a shown value reaches its From.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Audio;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    [Serializable]
    public class IncrementContext
    {
        [ChooseFromRegisteredList(typeof(UISounds))]
        public string SoundType;
        public int From = 1;
        public int Amount = 1;
        public float WaitTime = 0.4f;
    }

    public static class IncrementHelper
    {
        public static IEnumerator Increment(IEnumerable<IncrementContext> socreIncrements, long from, long to, UILabel label)
        {
            return IncrementHelper.Increment(socreIncrements, from, to, str => label.text = str.ToString());
        }

        public static IEnumerator Increment(IEnumerable<IncrementContext> socreIncrements, long from, long to, Action<long> labelChanger)
        {
            var ce = socreIncrements.GetEnumerator(); 
            // Needs at least one context. The first becomes the current stage and the second is
            // held as the next one to switch to.
            ce.MoveNext();
            IncrementContext time = ce.Current;

            var timeToTo = ce.MoveNext() ? ce.Current : null;
            for (long i = from, j = 0; i <= to; ++i)
            {
                ++j;
                // j counts the values since the last one shown. With Amount 3 counting from 1 to
                // 10, it shows 3, 6, 9 and then the final 10.
                if (time.Amount > j && i < to)
                {
                    continue;
                }

                j = 0;

                labelChanger(i);
                UIAudioPlayer.Instance.PlaySound(time.SoundType);

                if (timeToTo != null && i >= timeToTo.From)
                {
                    time = timeToTo;
                    timeToTo = ce.MoveNext() ? ce.Current : null;
                }

                if (i < to)
                {
                    // Pauses shorter than one frame wait a single frame instead, and the last
                    // value gets no pause.
                    if (time.WaitTime < ArgoTime.DeltaTime)
                    {
                        yield return null;
                    }
                    else
                    {
                        yield return new WaitForSeconds(time.WaitTime);
                    }
                }
            } 
        }
    }
}
