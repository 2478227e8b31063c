/*
 * Wraps the Unity AudioSource on the same GameObject in a small state machine (Undefined, Playing,
 * Paused, Complete), so callers can play, pause, stop and poll for completion. Init must run
 * before Play, Pause, IsComplete or the clip accessors, because they use the cached source without
 * a null check. The volume sent to the source is Volume multiplied by VolumeAdjusting, and it is
 * recomputed whenever either property is set.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Audio
{
    public class ArgoAudioSource : MonoBehaviour, global::ArgoFramework.ILogContext, ISyncOperation
    {
        private enum State
        {
            Undefined,
            Playing,
            Paused,
            Complete
        }

        private AudioSource source;
        /// <summary>
        /// Base volume before the VolumeAdjusting multiplier. Init does not push it to the source;
        /// it only reaches the source when one of the two setters runs after Init.
        /// </summary>
        private float volume;
        private State state = State.Undefined;
        private float volumeAdjusting = 1.0f;

        public AudioSource Source
        {
            get { return source; }
        }

        public AudioClip Clip
        {
            get { return source.clip; }
            set { source.clip = value; }
        }

        public string ClipName
        {
            get { return source.clip.name; }
        }

        public float Volume
        {
            get { return volume; }
            // Example: Volume 0.8 with VolumeAdjusting 0.5 sets source.volume to 0.4. Before Init
            // the value is only stored.
            set
            {
                volume = value;
                if (source != null)
                {
                    source.volume = volume * volumeAdjusting;
                }
            }
        }

        public float VolumeAdjusting
        {
            get { return volumeAdjusting; }
            set
            {
                volumeAdjusting = value;
                if (source != null)
                {
                    source.volume = volume * volumeAdjusting;
                }
            }

        }

        /// <summary>
        /// Stop is skipped only when the state is Paused, so a paused source is not stopped before
        /// Play is called again. From any other state the clip is stopped first.
        /// </summary>
        public void Play()
        {
            if (state != State.Paused)
            {
                Stop();
            }
            state = State.Playing;
            source.Play();
        }

        public void Stop()
        {
            if (source != null)
            {
                if (state == State.Paused || state == State.Playing)
                {
                    state = State.Complete;
                    source.Stop();
                }
            }
        }

        public void Pause()
        {
            if (state != State.Playing)
            {
                return;
            }
            state = State.Paused;
            source.Pause();
        }

        /// <summary>
        /// Polling also finishes the state machine. A clip that ended on its own leaves the state
        /// as Playing while isPlaying is false, and Stop then moves it to Complete. A paused source
        /// never reports complete.
        /// </summary>
        public bool IsComplete()
        {
            if (state == State.Playing && !source.isPlaying)
            {
                Stop();
            }
            return state == State.Complete;
        }

        /// <summary>
        /// Repeat calls keep the first cached component. If the GameObject has no AudioSource,
        /// source stays null and a later call tries again.
        /// </summary>
        public void Init()
        {
            if (source != null)
            {
                return;
            }
            source = gameObject.GetComponent<AudioSource>();
        }

        /// <summary>
        /// Example: a 10 s clip at time 3.5 gives 6.5 seconds left.
        /// </summary>
        public float GetPlayBackTimeLeft()
        {
            return source.clip.length - source.time;
        }
    }
}
