/*
 * Plays looping music tracks by clip name, taking audio sources from a pool and keeping the
 * playing ones in a list searched by name. Play, Pause, Stop and Animate all look a track up in
 * that list first. ChangeCurrentTrack cross-fades by starting the new track silent, fading it up
 * and the old one down over 0.25 seconds, then handing the old name to StopIfNotCurrent. The
 * shared volume adjustment is stored once and pushed to every playing source.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.Tween;

public class CreepsAudio: PrefabSingleton<CreepsAudio, CreepsAudio.CreepsAudioSingletonPrefabPath>
{
    public class CreepsAudioSingletonPrefabPath: IPrefabPath
    {
        public string GetPrefabPath()
        {
            return "Prefabs/Common/AudioRoot";
        }
    }

    public List<AudioClip> Clips;

    public AudioPoolController Pool;

    private string currentTrack;

    private float volumeAdjusting = 1.0f;
    public float VolumeAdjusting
    {
        get
        {
            return volumeAdjusting;
        }
        set
        {
            volumeAdjusting = value;
            // Sources started later get this value in Play, so together the two paths keep every
            // playing source in step.
            foreach(var plaingClip in plaingClips)
            {
                plaingClip.VolumeAdjusting = volumeAdjusting;
            }
        }
    }

    private readonly List<ArgoAudioSource> plaingClips = new List<ArgoAudioSource>();

    protected override void Init(GameObject root)
    {
    }

    public void ChangeToGameplayTrack()
    {
        ChangeCurrentTrack("GameTheme", 1);
    }

    public void ChangeCurrentTrack(String trackName, float volume)
    {
        var lastTrack = currentTrack;
        currentTrack = trackName;

        // On the first call nothing is playing yet, so the track starts at its target volume
        // without a fade; asking again for the current track does nothing.
        if (lastTrack == null)
        {
            Play(trackName, volume);
        }
        else if (lastTrack != currentTrack)
        {
            Play(trackName, 0);
            Animate(trackName, volume, 0.25f, EaseType.Linear);
            // The callback names StopIfNotCurrent with the old track, which keeps that track alive
            // if it has become current again while fading out.
            Animate(lastTrack, 0, 0.25f, EaseType.Linear, new Callback(Instance.gameObject, "StopIfNotCurrent", lastTrack));
        }
    }

    public void Play(String trackName, float volume)
    {
        var source = getPlaingSource(trackName);
        // A track already in the list reuses its source, so Play only restarts it and sets the
        // volume; a name with no matching clip in Clips returns without playing.
        if (source == null)
        {
            var clip = getClipFromData(trackName);
            DebugController.Log("Before check Play " + trackName);
            if (clip == null)
                return;
            DebugController.Log("After check Play " + trackName);

            source = Pool.TakeSlot();
            source.Clip = clip;
            source.Source.loop = true;
            source.VolumeAdjusting = volumeAdjusting;
            plaingClips.Add(source);
        }

        source.Volume = volume;
        source.Play();
    }

    public void Pause(String trackName)
    {
        var source = getPlaingSource(trackName);
        if (source != null)
            source.Pause();
    }

    public void Stop(String trackName)
    {
        var source = getPlaingSource(trackName);
        if (source == null)
            return;
        source.Stop();

        plaingClips.Remove(source);
        Pool.ReleaseSlot(source);
    }

    public AudioTween Animate(String trackName, float endVolume, float duration, EaseType ease, Callback callback = null)
    {
        // Returns null, and starts no tween or callback, when the track is not in the playing
        // list.
        var clip = getPlaingSource(trackName);
        AudioTween tween = null;
        if (clip != null)
        {
            tween = new AudioTween(clip, endVolume, duration, TweenPerformer.Ease[ease], TweenEndValueType.To, callback);
            tween.Play();
        }
        return tween;
    }

    private void StopIfNotCurrent(String trackName)
    {
        if (trackName != currentTrack)
            Stop(trackName);
    }

    private ArgoAudioSource getPlaingSource(String name)
    {
        for (int i = 0; i < plaingClips.Count; i++)
            if (name == plaingClips[i].ClipName)
                return plaingClips[i];
        return null;
    }

    private AudioClip getClipFromData(String clipName)
    {
        for (int i = 0; i < Clips.Count; i++)
            if (clipName == Clips[i].name)
                return Clips[i];
        return null;
    }
}
