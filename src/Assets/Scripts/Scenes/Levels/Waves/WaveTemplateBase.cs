/*
 * Serializable wave template that keeps a spawn strategy template and builds a Wave for a given
 * view through the abstract CreateWave. The dictionary methods store and restore only the
 * strategy, under key "s". C_KEY is protected and available to subclasses.
 */
using System;
using System.Collections.Generic;


using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.Scripts.Scenes.Levels.Waves.SpawnStrategies.Templates;

namespace Assets.Scripts.Scenes.Levels.Waves
{
    [Serializable]
    public abstract class WaveTemplateBase : IVarSerializable
    {
        protected const string C_KEY = "c";
        private const string _S_KEY = "s";

        public SpawnStrategyTemplate SpawnStrategy;

        public abstract Wave CreateWave(WaveView waveView);

        public virtual Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic[_S_KEY] = SpawnStrategy.ToDictionary();
            return dic;
        }

        public virtual void FromDictionary(Dictionary<string, object> dic)
        {
            // Casts the nested entry to a dictionary. A missing "s" key throws, so a subclass
            // override must call base to restore the strategy.
            SpawnStrategy = VarSerializableUtils.FromDictionary<SpawnStrategyTemplate>((Dictionary<string, object>)dic[_S_KEY]);
        }
    }
}
