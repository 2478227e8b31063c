/*
 * Maps string sound keys to clip-and-volume pairs and plays them through the AudioController
 * source pool, with UISounds holding the built-in key strings. A SoundContext is registered per
 * key once, then PlaySound plays it once or PlaySoundLoop loops it. The source returned by
 * PlaySoundLoop belongs to the caller, who hands it to StopSoundLoop to stop it and return it to
 * the pool.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.ArgoFramework.Scripts.Core.Audio
{
    public class UISounds : IConstantsContainer
    {
        public const string None = "None";

        public const string DEFAULT_DRAG = "DEFAULT_DRAG";

        public const string DEFAULT_DROP = "DEFAULT_DROP";

        public const string DEFAULT_TAP = "DEFAULT_TAP";

        public const string SHOW_SUBSCENE = "SHOW_SUBSCENE";

        public const string SHOW_POPUP = "SHOW_POPUP";

        /// <summary>
        /// GetConstants returns this shared static list itself rather than a copy, so a change made
        /// by one caller is seen by every instance.
        /// </summary>
        private static readonly List<string> constants = new List<string> { None, DEFAULT_DRAG, DEFAULT_DROP, DEFAULT_TAP, SHOW_SUBSCENE, SHOW_POPUP };

        public virtual List<string> GetConstants()
        {
            return constants;
        }
    }

    public class UIAudioPlayer
    {
        private Dictionary<string, SoundContext> soundContexts = new Dictionary<string, SoundContext>();

        /// <summary>
        /// Created on the first read of Instance and reused after that; it is a plain object, not a
        /// component.
        /// </summary>
        private static UIAudioPlayer instance;

        /// <summary>
        /// When false, both play methods return null without reaching the controller; loops already
        /// running keep playing.
        /// </summary>
        public bool Enable = true;

        public static UIAudioPlayer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UIAudioPlayer();
                }
                return instance;
            }
        }

        public void RegisterSound(string soundType, SoundContext context)
        {
            // Registering a key again replaces its earlier context.
            soundContexts[soundType] = context;
        }

        public Coroutine PlaySound(string soundType)
        {
            SoundContext context;
            // Returns null both when disabled and when the key was never registered.
            if (!Enable || !soundContexts.TryGetValue(soundType, out context))
            {
                return null;
            }

            return AudioController.Instance.PlayClip(context.AudioClip, context.Volume);
        }

        public ArgoAudioSource PlaySoundLoop(string soundType)
        {
            SoundContext context;
            if (!Enable || !soundContexts.TryGetValue(soundType, out context))
            {
                return null;
            }

            return AudioController.Instance.PlayClipLoop(context.AudioClip, context.Volume);
        }

        public void StopSoundLoop(ArgoAudioSource source)
        {
            // A null source, as PlaySoundLoop returns when nothing was played, is ignored.
            if (source == null)
            {
                return;
            }

            source.Stop();
            AudioController.Instance.ReturnSource(source);
        }
    }
}
