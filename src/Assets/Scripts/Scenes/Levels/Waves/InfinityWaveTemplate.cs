/*
 * Serializable template for Infinity-mode waves. CreateWave prepares the view for
 * GameMode.Infinity and builds an InfinityWave from a preset spawn strategy, an
 * InfinityWaveCondition and the star templates. Stars defaults to two empty templates.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Inifity;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.WaveStrategies;

namespace Assets.Scripts.Scenes.Levels.Waves
{
    [System.Serializable]
    public class InfinityWaveTemplate : WaveTemplateBase
    {
        public List<CreepConditionTemplate> Stars = new List<CreepConditionTemplate>
        {
            new CreepConditionTemplate(),
            new CreepConditionTemplate(),
        };

        public override Wave CreateWave(WaveView waveView)
        {
            waveView.Prepare(GameMode.Infinity);
            return new InfinityWave(new PresetupSpawnStrategy(SpawnStrategy), new InfinityWaveCondition(), Stars, waveView);
        }

        public override Dictionary<string, object> ToDictionary()
        {
            var dic = base.ToDictionary();
            // The star templates are stored in order under "c" as a list of dictionaries, and
            // FromDictionary reads them back in the same shape.
            dic["c"] = Stars.Select(s => (object)s.ToDictionary()).ToList();
            return dic;
        }

        public override void FromDictionary(Dictionary<string, object> dic)
        {
            base.FromDictionary(dic);
            // The loaded list entirely replaces the two default templates.
            Stars = ((List<object>)dic["c"]).Select(o => VarSerializableUtils.FromDictionary<CreepConditionTemplate>((Dictionary<string, object>)o)).ToList();
        }
    }
}
