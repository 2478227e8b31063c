/*
 * Central audio service that keeps a pool of ArgoAudioSource objects for one-shot, delayed and
 * looping clips, plus named music AudioLayout instances loaded from Resources. TakeSource pops a
 * source, tracks it in an in-use list for its AudioType so volume changes can reach it, and
 * ReturnSource pushes it back. Init, overriding the Singleton base, builds the pool and the
 * layouts, so it has to run before any source is taken. The layout methods switch, pause, stop and
 * crossfade music by name, and currentLayoutName records the layout last started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using System;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.Audio;

public class AudioController : Singleton<AudioController>
{
    public enum AudioType
    {
        Sound,

        Music,

        Effect
    }
    public interface IDopplerFactorCalculator
    {
        float GetDopplerFactor(Vector3 pos);
    }

    /// <summary>
    /// Keyed by each layout's game object name, which Init sets to the layout's Name field.
    /// </summary>
    private readonly Dictionary<string, AudioLayout> layouts;
    private string currentLayoutName;
    private GameObject audioPullRoot;
    private GameObject audioLayoutsRoot;

    /// <summary>
    /// Counts every source created so each new object gets a distinct name: AudioSource0,
    /// AudioSource1 and so on.
    /// </summary>
    private int sourceCount;
    private readonly Stack<ArgoAudioSource> sourcesPool = new Stack<ArgoAudioSource>();
    /// <summary>
    /// Sources currently taken, grouped by the AudioType they were taken for; the volume setters
    /// walk these lists and ReturnSource moves entries back to sourcesPool.
    /// </summary>
    private readonly Dictionary<AudioType, List<ArgoAudioSource>> sorcesInUse = new Dictionary<AudioType, List<ArgoAudioSource>>();

    private float masterVolume = 1.0f;

    /// <summary>
    /// Every AudioType has an entry, which TakeSource and the volume setters rely on when indexing;
    /// SetVolumeByType keeps values in 0..1.
    /// </summary>
    private Dictionary<AudioType, float> volumeByType = new Dictionary<AudioType, float>()
    {
            { AudioType.Sound, 1.0f },
            { AudioType.Music, 1.0f },
            { AudioType.Effect, 1.0f }
    };

    public AudioController()
    {
        layouts = new Dictionary<string, AudioLayout>();
        // An empty name means no layout has been started; PlayLayout and CrossfadeLayout test for
        // it.
        currentLayoutName = string.Empty;
    }

    public void DoNothing() { }

    protected override void Init(GameObject audioPullRoot)
    {
        // The parameter shadows the field: the field becomes a new child holding the AudioListener
        // and all pooled sources, while the layouts root hangs directly under the parameter.
        this.audioPullRoot = new GameObject("AudioPullRoot");
        this.audioPullRoot.transform.parent = audioPullRoot.transform;
        this.audioPullRoot.AddComponent<AudioListener>();

        // Pre-creates 30 sources; TakeSource adds one more each time the pool is empty.
        for (int i = 0; i < 30; i++)
        {
            createNewSource();
        }

        audioLayoutsRoot = new GameObject("AudioLayoutsRoot");
        audioLayoutsRoot.transform.parent = audioPullRoot.transform;

        // Each asset in this folder is cast to GameObject and must carry an AudioLayout.
        UnityEngine.Object[] processedlayoutItems = Resources.LoadAll("Audio/Music/Layouts");

        AudioLayout processedLayout = null;
        for (int i = 0; i < processedlayoutItems.Length; i++)
        {
            processedLayout = ((GameObject)Instantiate(processedlayoutItems[i])).GetComponent<AudioLayout>();
            processedLayout.gameObject.name = processedLayout.Name;
            processedLayout.transform.parent = audioLayoutsRoot.transform;
            processedLayout.UnloadStreamedData();
            // Dictionary.Add throws on a repeated key, so two layouts with the same Name stop Init
            // here.
            layouts.Add(processedLayout.name, processedLayout);
        }
    }

    /// <summary>
    /// Adds an AudioSource that does not play on awake, wraps it in an initialised ArgoAudioSource
    /// under the pool root and pushes it onto the pool.
    /// </summary>
    private void createNewSource()
    {
        GameObject newObject = new GameObject("AudioSource" + sourceCount.ToString());
        sourceCount++;
        AudioSource newSource = newObject.AddComponent<AudioSource>();
        newObject.transform.parent = audioPullRoot.transform;
        newSource.playOnAwake = false;
        ArgoAudioSource ArgoAudioSource = newObject.AddComponent<ArgoAudioSource>();
        ArgoAudioSource.Init();
        newObject.SetActive(true);
        sourcesPool.Push(ArgoAudioSource);
    }

    public void PlayLayout(string name)
    {
        // An unknown name is only logged. Asking for the current layout does nothing; otherwise
        // every playing or paused layout is stopped, but only if some layout was started before.
        if (layouts.ContainsKey(name))
        {
            if (name != currentLayoutName)
            {
                if (currentLayoutName != string.Empty)
                {
                    StopAll();
                }

                layouts[name].Play();
                currentLayoutName = name;
            }
        }
        else
        {
            DebugController.LogError("PlayLayout error were is no " + name + " layout");
        }
    }

    public void PauseAll()
    {
        foreach (var layout in layouts)
        {
            layout.Value.Pause();
        }
    }

    public void StopAll()
    {
        foreach (var layout in layouts)
        {
            // Layouts that are neither playing nor paused are skipped.
            if (layout.Value.IsPaused() || layout.Value.IsPlaying())
            {
                layout.Value.Stop();
            }
        }
    }

    public void ContinueAll()
    {
        foreach (var layout in layouts)
        {
            // Only paused layouts resume; Play on a paused layout continues its active items
            // rather than starting over.
            if (layout.Value.IsPaused())
            {
                layout.Value.Play();
            }
        }
    }

    public void PauseLayout(string name)
    {
        if (layouts.ContainsKey(name))
        {
            layouts[name].Pause();
        }
        else
        {
            DebugController.LogError("PauseLayout error were is no " + name + " layout");
        }
    }

    public void CrossfadeLayout(string name)
    {
        if (layouts.ContainsKey(name))
        {
            if (name != currentLayoutName)
            {
                // AudioLayout.FadeIn lowers a layout to silence and then stops it, while FadeOut
                // restarts it at volume 0 and raises it. So the current layout fades away as the
                // named one fades up, and with no current layout the named one simply fades up.
                if (currentLayoutName != string.Empty)
                {
                    layouts[currentLayoutName].FadeIn();
                    layouts[name].FadeOut();
                }
                else
                {
                    currentLayoutName = name;
                    layouts[name].FadeOut();
                }

                currentLayoutName = name;
            }
        }
        else
        {
            DebugController.LogError("PlayLayout error there is no " + name + " layout");
        }
    }

    public void StopLayout(string name)
    {
        if (layouts.ContainsKey(name))
        {
            layouts[name].Stop();
        }
        else
        {
            DebugController.LogError("StopLayout error there is no " + name + " layout");
        }
    }

    public float GetDopplerFactor(Vector3 pos)
    {
        // Returns 1 for any position, so the optional positions passed to the play methods leave
        // volume unchanged.
        return 1.0f;
    }

    public Coroutine PlayClip(AudioClip clip, float volume, Vector3? pos = null)
    {
        float volumeScale = (pos != null) ? GetDopplerFactor(pos.Value) : 1f;
        // The coroutine plays the clip once and returns its source to the pool after yielding what
        // WaitOperations gives for it; the caller can wait on the returned Coroutine.
        return StartCoroutine(playSound(clip, volume * volumeScale));
    }

    public ArgoAudioSource PlayClipLoop(AudioClip clip, float volume, Vector3? pos = null)
    {
        float volumeScale = (pos != null) ? GetDopplerFactor(pos.Value) : 1f;
        // The returned looping source belongs to the caller, who must stop it and give it to
        // ReturnSource, as UIAudioPlayer.StopSoundLoop does.
        return playSoundLoop(clip, volume * volumeScale);
    }

    public void PlayClipDelayed(AudioClip clip, float volume, float delay, Vector3? pos = null)
    {
        // Duration 0 is never more than a non-negative delay, so the clip plays once instead of
        // looping.
        PlayClipDelayed(clip, volume, delay, 0, pos);
    }

    public void PlayClipDelayed(AudioClip clip, float volume, float delay, float duration, Vector3? pos = null)
    {
        float volumeScale = (pos != null) ? GetDopplerFactor(pos.Value) : 1f;
        StartCoroutine(playSoundDelayed(clip, volume * volumeScale, delay, duration));
    }

    /// <summary>
    /// When duration exceeds delay the clip loops and is cut duration - delay seconds after
    /// starting: delay 1 and duration 3 start it after 1 s and stop it 2 s later, 3 s after the
    /// call. Otherwise it plays once and waits on WaitOperations for the source.
    /// </summary>
    private IEnumerator playSoundDelayed(AudioClip clip, float volume, float delay, float duration)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        ArgoAudioSource source = TakeSource(AudioType.Sound);
        source.Clip = clip;
        source.Volume = volume;
        source.Source.loop = duration > delay;
        source.Play();

        yield return ((duration > delay) ?
            (object)new WaitForSeconds(duration - delay) :
            this.WaitOperations(source));

        // StopSound also clears clip, volume and loop before the source goes back to the pool.
        StopSound(source);
    }

    private IEnumerator playSound(AudioClip clip, float volume)
    {
        ArgoAudioSource source = TakeSource(AudioType.Sound);
        source.Clip = clip;
        source.Volume = volume;
        source.Source.loop = false;
        source.Play();

        yield return Singleton<SyncCode>.Instance.WaitOperations(source);

        source.Stop();
        ReturnSource(source);
    }

    private ArgoAudioSource playSoundLoop(AudioClip clip, float volume)
    {
        ArgoAudioSource source = TakeSource(AudioType.Sound);
        source.Clip = clip;
        source.Volume = volume;
        source.Source.loop = true;
        source.Play();

        return source;
    }

    public void StopSound(ArgoAudioSource source)
    {
        source.Stop();
        source.Source.clip = null;
        source.Source.volume = 1.0f;
        source.Source.loop = false;
        ReturnSource(source);
    }

    public ArgoAudioSource TakeSource(AudioType audioType = AudioType.Sound)
    {
        // The pool never runs dry; it grows by one source when empty.
        if (sourcesPool.Count == 0)
        {
            createNewSource();
        }

        if (!sorcesInUse.ContainsKey(audioType))
        {
            sorcesInUse[audioType] = new List<ArgoAudioSource>();
        }
        ArgoAudioSource source = sourcesPool.Pop();
        // Volume resets to 1 and VolumeAdjusting carries master times type volume, so master 0.8
        // and Music 0.5 give 0.4.
        source.Volume = 1;
        source.VolumeAdjusting = MasterVolume * volumeByType[audioType];
        source.Source.loop = false;
        sorcesInUse[audioType].Add(source);
        // Reactivates sources that ReturnSource deactivated.
        source.gameObject.SetActive(true);
        return source;
    }

    public void ReturnSource(ArgoAudioSource source)
    {
        if (source == null)
        {
            return;
        }

        // Searches every in-use list; a source not found in any of them is neither pooled nor
        // deactivated.
        foreach (var sources in sorcesInUse.Values)
        {
            for (int i = 0; i < sources.Count; i++)
            {
                if (sources[i] == source)
                {
                    sourcesPool.Push(sources[i]);
                    sources[i].gameObject.SetActive(false);
                    sources.RemoveAt(i);
                    break;
                }
            }
        }
    }


    public float MasterVolume
    {
        get
        {
            return masterVolume;
        }
        set
        {
            // The value is not clamped. Sources in use get it at once, and pooled ones when
            // TakeSource next hands them out.
            masterVolume = value;
            foreach (KeyValuePair<AudioType, List<ArgoAudioSource>> sourcePair in sorcesInUse)
            {
                foreach (ArgoAudioSource source in sourcePair.Value)
                {
                    source.VolumeAdjusting = masterVolume * volumeByType[sourcePair.Key];
                }
            }
        }
    }

    public float GetVolumeByType(AudioType audioType)
    {
        float volume;
        // Returns 0 only for a type with no entry, which the initial table leaves out for none.
        if (!volumeByType.TryGetValue(audioType, out volume))
        {
            return 0;
        }
        return volume;
    }

    public void SetVolumeByType(AudioType audioType, float volume)
    {
        // Clamped so 1.3 is stored as 1 and -0.2 as 0; only sources in use for this type are
        // updated.
        volumeByType[audioType] = Mathf.Clamp01(volume);

        List<ArgoAudioSource> sources;
        if (sorcesInUse.TryGetValue(audioType, out sources))
        {
            foreach (ArgoAudioSource source in sources)
            {
                source.VolumeAdjusting = MasterVolume * volumeByType[audioType];
            }
        }
    }
}
