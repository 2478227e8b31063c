/*
 * Plays a smash effect built from creep and defence particle systems. Each system becomes a
 * scenario that starts it and waits for its duration. Simulate builds a fresh scenario per
 * particle and combines them in one composite; Pause and Hide then act on the scenarios from the
 * latest Simulate. The pausable flag passed to Simulate decides whether Pause does anything.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using Assets.ArgoFramework.Scripts.Core.TimeUtils;
using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

public class Smash : MonoBehaviour
{
    public List<Particle> CreepParticles;
    public List<Particle> DefenceParticles;

    [Serializable]
    public class Particle
    {
        public ParticleSystem ParticleColor;
        
        /// <summary>
        /// Holds the scenario from the latest simulate call and is replaced on each call.
        /// </summary>
        private ISyncScenarioItem simulateScenarioItem;

        public ISyncScenarioItem simulate()
        {
            ParticleColor.gameObject.SetActive(true);
            simulateScenarioItem = new SyncScenario(
                new ActionScenarioItem(
                    () => ParticleColor.Play()),
                new TimeWaiterScenarioItem(ParticleColor.duration, timeManager: Singleton<TimeManager>.Instance)
                );
            return simulateScenarioItem;
        }

        public void Pause(bool state)
        {
            // Does nothing before the first simulate or after the scenario completes, so unpausing
            // never restarts a finished system.
            if (simulateScenarioItem == null || simulateScenarioItem.IsComplete())
                return;
            if (state)
            {
                ParticleColor.Pause();
                simulateScenarioItem.Pause();
            }
            else
            {
                ParticleColor.Play();
                simulateScenarioItem.Play();
            }
        }

        public void Hide()
        {
            // A running scenario is stopped before the object is deactivated.
            if (simulateScenarioItem != null && !simulateScenarioItem.IsComplete())
                simulateScenarioItem.Stop();
            ParticleColor.gameObject.SetActive(false);
        }
    }

    #region simulation

    private bool _isPausable;
    public ISyncScenarioItem Simulate(bool isPausable)
    {
        _isPausable = isPausable;
        var tails = new List<ISyncScenarioItem>();
        foreach (var particle in CreepParticles)
        {
            tails.Add(particle.simulate());
        }

        foreach (var particle in DefenceParticles)
        {
            tails.Add(particle.simulate());
        }
        
        return new CompositeItem(tails);
    }

    public void Pause(bool state)
    {
        // Calling Simulate(false) makes the whole effect ignore pause requests.
        if (!_isPausable)
            return;
        foreach (var particle in CreepParticles)
        {
            particle.Pause(state);
        }
        foreach (var particle in DefenceParticles)
        {
            particle.Pause(state);
        }
    }

    public void Hide()
    {
        foreach (var particle in CreepParticles)
        {
            particle.Hide();
        }

        foreach (var particle in DefenceParticles)
        {
            particle.Hide();
        }
    }
    #endregion

}
