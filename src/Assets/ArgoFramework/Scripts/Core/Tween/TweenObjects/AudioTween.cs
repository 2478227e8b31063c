/*
 * Fades the volume of an ArgoAudioSource. It is a FloatTween whose target is the source and whose
 * type is TweenType.Audio, so the providers for that type carry the volume.
 */
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects.Base;

namespace Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects
{
    /// <summary>
    /// Eases the volume of an audio source.
    /// </summary>
    public class AudioTween : FloatTween
    {
        public AudioTween(ArgoAudioSource source, float volume, float duration, EaseFunction ease,
            TweenEndValueType endValueType, Callback callback)
            : base(source, volume, duration, ease, TweenType.Audio, endValueType, callback)
        {
        }
    }
}
