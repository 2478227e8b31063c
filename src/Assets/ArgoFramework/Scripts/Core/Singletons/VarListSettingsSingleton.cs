using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Singletons
{
    /// <summary>
    /// Settings asset holding a list of items that a remote var (a JSON list of the items) can replace.
    /// </summary>
    public abstract class VarListSettingsSingleton<TSettings, TPath, TItem>
        : VarSettingsSingleton<TSettings, TPath, List<object>, List<TItem>>
        where TSettings : ScriptableObject
        where TPath : ISettingsPath, new()
        where TItem : IVarSerializable, new()
    {
        protected abstract List<TItem> ItemsInternal { get; }

        protected sealed override List<object> Serialize()
        {
            return ItemsInternal.ToObjectList();
        }

        protected sealed override List<TItem> Deserialize()
        {
            return Var.Value.FromObjectList<TItem>();
        }
    }
}
