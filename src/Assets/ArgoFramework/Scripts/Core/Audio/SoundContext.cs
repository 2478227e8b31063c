/*
 * Immutable pairing of an audio clip with its playback volume; UIAudioPlayer stores one per sound
 * key and passes both to AudioController.
 */
using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Audio
{
    public struct SoundContext
    {
        public readonly AudioClip AudioClip;
        public readonly float Volume;

        public SoundContext(AudioClip audioClip, float volume)
        {
            AudioClip = audioClip;
            Volume = volume;
        }
    }
}
