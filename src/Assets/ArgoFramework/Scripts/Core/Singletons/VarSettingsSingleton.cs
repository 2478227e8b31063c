using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Singletons
{
    /// <summary>
    /// Settings asset whose data a remote var can replace. The var's default is the serialized local data;
    /// VarResult is the deserialized remote value, null (default) until the var server gives one.
    /// </summary>
    public abstract class VarSettingsSingleton<TSettings, TPath, TSerialized, TValue> : SettingsSingleton<TSettings, TPath>
        where TSettings : ScriptableObject
        where TPath : ISettingsPath, new()
    {
        private Var<TSerialized> var;

        public abstract string VarName { get; }

        public Var<TSerialized> Var
        {
            get
            {
                if (var == null)
                {
                    var = new Var<TSerialized>(VarName, Serialize());
                    var.ValueChanged += OnVarValueChanged;
                }
                return var;
            }
        }

        protected TValue VarResult { get; private set; }

        protected abstract TSerialized Serialize();

        protected abstract TValue Deserialize();

        protected virtual void OnVarValueChanged()
        {
            VarResult = Deserialize();
        }
    }
}
