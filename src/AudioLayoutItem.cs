/*
 * Plays one slot of an AudioLayout: it picks a clip from its list, plays it on a Music source
 * borrowed from AudioController and fades it up or down by itself. The played level is
 * sourceVolume, the item's own fade level, times itemVolume, the level the layout sets through
 * Volume. Process must run each frame to move a fade. A fade falling below zero stops the item and
 * returns its source to the pool.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Audio;

[Serializable]
public class AudioLayoutItem
{

    public List<AudioClip> AudioClips;
    /// <summary>
    /// RandomWithoutRepeat plays every clip once, in random order, before any repeats; Random may
    /// pick the same clip twice in a row.
    /// </summary>
    public AudioLayoutItemMode Mode = AudioLayoutItemMode.RandomWithoutRepeat;
    private float itemVolume = 1f;
    private ArgoAudioSource source;
    private float sourceVolume;
    private float fadeDirection;
    private bool paused;
    /// <summary>
    /// Indices not yet played in the current RandomWithoutRepeat cycle; refilled with every index
    /// when empty.
    /// </summary>
    private List<int> availableIndexes = new List<int>();

    public float Volume
    {
        get
        {
            return itemVolume;
        }
        set
        {
            itemVolume = value;
            // Applied at once to a live source; without one it takes effect at the next Play or
            // FadeOut.
            if (source != null)
            {
                source.Volume = sourceVolume * itemVolume;
            }
        }
    }

    public void UnloadStreamedData()
    {
        for (int i = 0; i < AudioClips.Count; i++)
        {
            Resources.UnloadAsset(AudioClips[i]);
        }
    }

    public void Play()
    {
        // Not paused: returns any held source to the pool, borrows a new one and plays a newly
        // chosen clip at full fade level. Paused: resumes the held source.
        if (!paused)
        {
            releaseSource();
            source = Singleton<AudioController>.Instance.TakeSource(AudioController.AudioType.Music);
            source.Clip = chooseAudio();
            sourceVolume = 1f;
            source.Volume = sourceVolume * itemVolume;
            source.Play();
        }
        else
        {
            source.Play();
            paused = false;
        }
    }

    public void Pause()
    {
        if (source != null)
        {
            source.Pause();
            paused = true;
        }
    }

    public void Stop()
    {
        releaseSource();
        // The layout multiplier resets too, so a stopped item next plays at full item volume.
        itemVolume = 1f;
        sourceVolume = 0f;
        fadeDirection = 0f;
        paused = false;
    }

    public void FadeOut()
    {
        if (!paused)
        {
            releaseSource();
            source = Singleton<AudioController>.Instance.TakeSource(AudioController.AudioType.Music);
            source.Clip = chooseAudio();
            sourceVolume = 0f;
            source.Volume = sourceVolume * itemVolume;
            source.Play();
            fadeDirection = 1f;
        }
        else
        {
            source.Play();
            paused = false;
        }
    }

    public void FadeIn()
    {
        // Lowers toward silence, and Process stops the item once it falls below 0; with no source
        // nothing happens.
        if (!paused)
        {
            if (source != null)
            {
                source.Volume = sourceVolume * itemVolume;
                fadeDirection = -1f;
            }

        }
        else
        {
            source.Play();
            paused = false;
        }
    }

    public bool IsPlaying()
    {
        return source != null ? source.Source.isPlaying : false;
    }

    public bool IsEndingUp()
    {
        // True in the last five seconds of the clip unless already fading down, so a 60 s clip
        // reports true after 55 s.
        return (source != null) && (source.Clip != null) && ((source.Source.time > source.Clip.length - 5f) && fadeDirection != -1f);
    }

    public void Process(float delta)
    {
        if (source != null && !paused)
        {
            if (fadeDirection != 0f)
            {
                // With delta 0.01 a rising fade from 0 reaches 1 after 100 calls; overshooting
                // pins it at 1 and ends the fade, while undershooting stops the item.
                float newVolume = sourceVolume + fadeDirection * delta;
                if (newVolume >= 0f && newVolume <= 1f)
                {
                    sourceVolume = newVolume;
                }
                else
                {
                    if (newVolume < 0f)
                    {
                        sourceVolume = 0f;
                        Stop();
                        return;
                    }

                    if (newVolume > 1f)
                    {
                        sourceVolume = 1f;
                    }

                    fadeDirection = 0f;
                }
            }

            source.Volume = sourceVolume * itemVolume;
        }
    }

    private void releaseSource()
    {
        // Returns the source to the pool only when one is held, then forgets it so later calls see
        // no source.
        if (source != null)
        {
            source.Stop();
            source.Clip = null;
            Singleton<AudioController>.Instance.ReturnSource(source);
            source = null;
        }

    }

    private AudioClip chooseAudio()
    {
        int random;
        if (Mode == AudioLayoutItemMode.Random)
        {
            // Integer Random.Range excludes its upper bound, so any index can come up; an empty
            // AudioClips list makes the indexing throw.
            random = UnityEngine.Random.Range(0, AudioClips.Count);
            return AudioClips[random];
        }
        else
        {
            if (availableIndexes.Count == 0)
            {
                for (int i = 0; i < AudioClips.Count; i++)
                {
                    availableIndexes.Add(i);
                }
            }

            random = UnityEngine.Random.Range(0, availableIndexes.Count);
            int index = availableIndexes[random];
            availableIndexes.RemoveAt(random);
            return AudioClips[index];
        }
    }
}
