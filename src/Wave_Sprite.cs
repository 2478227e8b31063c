/*
 * Drives expanding wave animations on sprites. WaveActivator initializes two WaveControllers with
 * one cycle time in Start, and later starts or rotates both together. Each WaveController builds
 * one looping scenario per sprite and starts these loops staggered across one cycle.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.ArgoFramework.Scripts.Core.Tween.TweenObjects;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario.Implementations;
using System.Collections.Generic;
using UnityEngine;

public class WaveActivator : MonoBehaviour
{
    public WaveController Wave1, Wave2;
    public float CycleTime = 2f;

    void Start()
    {
        Wave1.Init(CycleTime);
        Wave2.Init(CycleTime);
    }


    public void Activate()
    {
        Wave1.StartWaves();
        Wave2.StartWaves();
    }

    public void Rotate()
    {
        // Adds a quarter turn about the z axis to both waves.
        Wave1.transform.eulerAngles += new Vector3(0, 0, 90);
        Wave2.transform.eulerAngles += new Vector3(0, 0, 90);
    }

}
public class WaveController : MonoBehaviour
{
    //Список спрайтов

    [SerializeField]
    UIWidget container;
    [SerializeField]
    private List<UISprite> waves;

    //Последовательности действий на волнами
    private List<ISyncScenarioItem> scenarios;
    //Цикл
    private float cycleTime;

    /// <summary>
    /// Must run before StartWaves, which indexes the list built here; WaveActivator calls it from
    /// Start.
    /// </summary>
    public void Init(float cycleTime)
    {
        scenarios = getScenarioItem(cycleTime);
        this.cycleTime = cycleTime;

    }
    //Получить последозвательности анимаций для всех повт.р
    private List<ISyncScenarioItem> getScenarioItem(float cycleTime)
    {
        var scenarios = new List<ISyncScenarioItem>();

        //Для каждой волны - повторяю анимацию
        for(var i = 0; i< waves.Count; i++)
        {
            // The first two tweens take no duration and reset the sprite to zero scale and alpha
            // before each pass. The composite then pairs a full-cycle scale up to one with a fade
            // that spends half the cycle coming in and half going out.
            scenarios.Add(new RepeatedScenario(new SyncScenario(
                new ScaleTween(waves[i], Vector3.zero, TweenEndValueType.To),
                new AlphaTween(waves[i], 0, TweenEndValueType.To),
                new CompositeItem(
                  new ScaleTween(waves[i], Vector3.one, cycleTime),
                  new SyncScenario(
                      new AlphaTween(waves[i], 1, cycleTime / 2, EaseType.CubicOut),
                      new AlphaTween(waves[i], 0, cycleTime / 2, EaseType.QuintIn
                    )
                  )


                )
                
            )));
        }
        return scenarios;
    }
    //Включить волны и начать расходиться
    public void StartWaves()
    {
        // Spreads the start delays so that the last wave starts one full cycle after the first.
        // Example: cycleTime 2 with 3 sprites gives an interval of 1 and delays of 0, 1 and 2. At
        // least two sprites are needed for a finite interval.
        var interval = cycleTime / (waves.Count - 1);

        for (var i = 0; i < waves.Count; i++)
        {
            var sceanrio = new SyncScenario(
              new TimeWaiterScenarioItem(i * interval),
              scenarios[i]
            );
            sceanrio.Play();

        }

    }



}
