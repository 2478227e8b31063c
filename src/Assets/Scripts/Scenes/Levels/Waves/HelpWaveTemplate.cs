/*
 * Serializable template that builds a help-mode wave. CreateWave prepares the view for
 * GameMode.Help, then pairs a real-time spawn strategy with a HelpWaveCondition bound to the
 * view's help condition view. ToDictionary and FromDictionary store the condition template under
 * key "c" alongside the base fields.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Help;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Inifity;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves
{
    [System.Serializable]
    public class HelpWaveTemplate : WaveTemplateBase
    {
        public HelpWaveConditionTemplate WaveCondition;

        public override Wave CreateWave(WaveView waveView)
        {
            waveView.Prepare(GameMode.Help);
            return new HelpWave(new RealTimeSpawnStrategy(SpawnStrategy),
                new HelpWaveCondition(WaveCondition, waveView.HelpWaveConditionView), waveView);
        }

        public override Dictionary<string, object> ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["c"] = WaveCondition.ToDictionary();
            return dic;
        }

        public override void FromDictionary(Dictionary<string, object> dic)
        {
            base.FromDictionary(dic);
            // Expects dic["c"] to hold a nested dictionary in the shape ToDictionary writes; a
            // missing key or another type throws.
            WaveCondition = VarSerializableUtils.FromDictionary<HelpWaveConditionTemplate>((Dictionary<string, object>)dic["c"]);
        }
    }
}
