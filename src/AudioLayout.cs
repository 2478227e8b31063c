/*
 * Plays a sequence of music items as one layout, crossfading each item into the next as it nears
 * its end. usedItemNumbers holds the indices of the items currently sounding, oldest first, and
 * every method acts on those. Each frame Update drops finished items, starts the next one when an
 * active item enters its last five seconds, moves the layout-wide fade and advances the item
 * fades. FadeOut starts from silence and rises, while FadeIn lowers the layout to silence and then
 * stops it.
 */
using UnityEngine;

using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;

public class AudioLayout : MonoBehaviour
{
    /// <summary>
    /// Layout fades scale items by at most 0.55, so a layout halfway through a fade (volume 0.5)
    /// sets each item to 0.275.
    /// </summary>
    private const float musicVolumeLevel = 0.55f;
    public string Name;
    /// <summary>
    /// When true the sequence wraps from the last item back to item 0; otherwise it ends after the
    /// last item.
    /// </summary>
    public bool IsLooping;
    public AudioLayoutItem[] LayoutItems;
    private List<int> usedItemNumbers;
    private float volume = 1f;
    /// <summary>
    /// +1 raises the layout volume, -1 lowers it and 0 holds it; processLayout applies it.
    /// </summary>
    private float fadeDirection;

    private bool paused;

    void Awake()
    {
        usedItemNumbers = new List<int>();
    }

    void Update()
    {
        // Dividing by 5 makes a full fade from 0 to 1, or back, take five seconds. Items get the
        // same delta, which matches the five-second end window in IsEndingUp.
        processLayout(ArgoTime.DeltaTime / 5f);

    }

    public void UnloadStreamedData()
    {
        for (int i = 0; i < LayoutItems.Length; i++)
        {
            LayoutItems[i].UnloadStreamedData();
        }
    }

    public void Play()
    {
        // Play may run before Awake, and the Stop call below iterates this list.
        if (usedItemNumbers == null)
        {
            usedItemNumbers = new List<int>();
        }

        // Not paused: restarts from item 0 at full volume. Paused: resumes only the items that
        // were active.
        if (!paused)
        {
            Stop();
            usedItemNumbers.Add(0);
            volume = 1f;
            fadeDirection = 0f;
            LayoutItems[0].Play();
        }
        else
        {
            for (int i = 0; i < usedItemNumbers.Count; i++)
            {
                LayoutItems[usedItemNumbers[i]].Play();
            }
            paused = false;
        }
    }

    public void Stop()
    {
        fadeDirection = 0f;
        volume = 1f;

        for (int i = 0; i < usedItemNumbers.Count; i++)
        {
            LayoutItems[usedItemNumbers[i]].Stop();
        }

        usedItemNumbers.Clear();
        paused = false;
    }

    public void Pause()
    {
        // A layout with no active item playing is not marked paused.
        if (IsPlaying())
        {
            for (int i = 0; i < usedItemNumbers.Count; i++)
            {
                LayoutItems[usedItemNumbers[i]].Pause();
            }

            paused = true;
        }
    }

    public void FadeOut()
    {
        // Paused: resumes like Play. Otherwise: restarts at item 0 with volume 0 and a rising
        // fade.
        if (!paused)
        {
            Stop();
            fadeDirection = 1f;
            volume = 0f;
            usedItemNumbers.Add(0);
            LayoutItems[0].FadeOut();
        }
        else
        {
            for (int i = 0; i < usedItemNumbers.Count; i++)
            {
                LayoutItems[usedItemNumbers[i]].Play();
            }
            paused = false;
        }
    }

    public bool IsPaused()
    {
        return paused;
    }

    public void FadeIn()
    {
        if (!paused)
        {
            // Only a playing layout fades; processLayout lowers it and calls Stop once it would
            // drop below 0.
            if (IsPlaying())
            {
                fadeDirection = -1f;
            }
        }
        else
        {
            for (int i = 0; i < usedItemNumbers.Count; i++)
            {
                LayoutItems[usedItemNumbers[i]].Play();
            }
            paused = false;
        }
    }

    public bool IsPlaying()
    {
        for (int i = 0; i < usedItemNumbers.Count; i++)
        {
            if (LayoutItems[usedItemNumbers[i]].IsPlaying())
            {
                return true;
            }
        }

        return false;
    }

    private void processLayout(float delta)
    {
        // Nothing moves while paused or while no active item plays, so a layout whose items have
        // all ended stays idle until played again.
        if (!paused)
        {
            if (IsPlaying())
            {
                // Finished items are removed first, so usedItemNumbers[0] is the oldest item still
                // sounding when getNextItemNumber picks the next index.
                stopOldItems();
                startNewItems();

                if (fadeDirection != 0f)
                {
                    float newVolume = volume + (fadeDirection * delta);
                    if (newVolume >= 0f && newVolume <= 1f)
                    {
                        volume = newVolume;
                        setItemsVolume(volume * musicVolumeLevel);
                    }
                    else
                    {
                        // Fading below 0 stops the whole layout; rising past 1 just ends the fade
                        // at full volume.
                        if (newVolume < 0f)
                        {
                            newVolume = 0f;
                            Stop();
                        }

                        if (newVolume > 1f)
                        {
                            newVolume = 1f;
                        }

                        fadeDirection = 0f;
                        volume = newVolume;
                        setItemsVolume(volume * musicVolumeLevel);
                    }
                }

                processItems(delta);
            }
        }
    }

    private void processItems(float delta)
    {
        for (int i = 0; i < usedItemNumbers.Count; i++)
        {
            LayoutItems[usedItemNumbers[i]].Process(delta);
        }
    }

    private void startNewItems()
    {

        for (int i = 0; i < usedItemNumbers.Count; i++)
        {
            // An item that is ending is faded down and the next one faded up from silence. Fading
            // down sets the item's direction to -1, which makes IsEndingUp false, so this fires
            // once per item. For a single looping item, next and current are both 0: the fade-down
            // is skipped and FadeOut restarts item 0 from silence with a new clip.
            if (LayoutItems[usedItemNumbers[i]].IsEndingUp())
            {
                int nextItemIndex = getNextItemNumber();
                if (nextItemIndex != 0 || usedItemNumbers[i] != 0)
                {
                    LayoutItems[usedItemNumbers[i]].FadeIn();
                }
                if (nextItemIndex != -1)
                {
                    if (nextItemIndex != usedItemNumbers[i])
                    {
                        usedItemNumbers.Add(nextItemIndex);
                    }
                    LayoutItems[nextItemIndex].FadeOut();
                }
            }
        }
    }

    private void stopOldItems()
    {
        for (int i = 0; i < usedItemNumbers.Count; i++)
        {
            if (!LayoutItems[usedItemNumbers[i]].IsPlaying())
            {
                LayoutItems[usedItemNumbers[i]].Stop();
                usedItemNumbers.RemoveAt(i);
                // Steps back so the element that RemoveAt shifted into slot i is checked too.
                i--;
            }
        }
    }

    /// <summary>
    /// Follows usedItemNumbers[0]: with three items and item 1 oldest it returns 2; with item 2
    /// oldest it returns 0 when looping and -1 otherwise.
    /// </summary>
    private int getNextItemNumber()
    {
        if (IsLooping)
        {
            return ((usedItemNumbers.Count > 0 && usedItemNumbers[0] + 1 < LayoutItems.Length) ?
                usedItemNumbers[0] + 1 :
                0);
        }
        else
        {
            return ((usedItemNumbers.Count > 0 && usedItemNumbers[0] + 1 < LayoutItems.Length) ?
                usedItemNumbers[0] + 1 :
                -1);
        }
    }

    private void setItemsVolume(float volume)
    {
        for (int i = 0; i < usedItemNumbers.Count; i++)
        {
            LayoutItems[usedItemNumbers[i]].Volume = volume;
        }
    }

    private void releaseItems()
    {
        for (int i = 0; i < usedItemNumbers.Count; i++)
        {
            LayoutItems[usedItemNumbers[i]].Stop();
        }
    }
}
