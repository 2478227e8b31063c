using Assets.ArgoFramework.Scripts.Core.Audio;
using Assets.ArgoFramework.Scripts.Core.Collections;

/// <summary>
/// User AudioPoolController component class.
/// Defines GameObjects pool pattern workflow.
/// </summary>
public class AudioPoolController : ArgoPoolController<ArgoAudioSource>
{
    /// <summary>
    /// Set per instance; GetInitialPoolSize reads it instead of a fixed 30.
    /// </summary>
    public int InitialPoolSize = 30;

    public AudioPoolController() : base(false)
    {
    }

    /// <summary>
    /// Gets initial pool size.
    /// </summary>
    /// <returns>ArgoPoolController initial pool size value (30 objects by default).</returns>
    public override int GetInitialPoolSize()
    {
        return InitialPoolSize;
    }

    /// <summary>
    /// Each new slot is moved under the pool container, initialised, and stopped before it is first
    /// taken.
    /// </summary>
    protected override void onSlotCreate(ArgoAudioSource slot)
    {
        base.onSlotCreate(slot);
        slot.transform.parent = SlotsContainer.transform;
        slot.Init();
        slot.Stop();
    }

    /// <summary>
    /// Stops any playback left on a reused slot before handing it out.
    /// </summary>
    protected override void onAfterTake(ArgoAudioSource slot)
    {
        base.onAfterTake(slot);
        slot.Stop();
    }
}
