/*
 * Loops a scenario endlessly: on Play it wraps the scenario in another one whose final item
 * restarts that wrapper.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;

public class RepeatedScenario : ILogContext, ISyncOperation, ISyncScenarioItem
{
    public SyncScenario Scenario;
    SyncScenario repeatedScenario;

    public RepeatedScenario(SyncScenario scenario)
    {
        this.Scenario = scenario;
    }



    /// <summary>
    /// Runs as the wrapper's last item. It stops the wrapper if it reports playing and plays it
    /// again from the start, which produces the loop.
    /// </summary>
    void repeat()
    {
        if (repeatedScenario == null)
            return;
        if (repeatedScenario.IsPlaying)
            repeatedScenario.Stop();
        repeatedScenario.Play();
    }

    #region ISyncOperation implementation

    /// <summary>
    /// Never completes, so an enclosing scenario waiting on this item does not move past it.
    /// </summary>
    public bool IsComplete()
    {
        return false;
    }

    /// <summary>
    /// Builds a new wrapper on each call. Stop and Pause depend on it, since repeatedScenario stays
    /// null until Play has run.
    /// </summary>
    public void Play()
    {
        repeatedScenario = new SyncScenario(new ISyncScenarioItem[]
            {
                this.Scenario,
                new ActionScenarioItem(repeat)
            });
        repeatedScenario.Play();

    }

    public void Stop()
    {
        repeatedScenario.Stop();
    }

    public void Pause()
    {
        repeatedScenario.Pause();
    }

    #endregion
}
