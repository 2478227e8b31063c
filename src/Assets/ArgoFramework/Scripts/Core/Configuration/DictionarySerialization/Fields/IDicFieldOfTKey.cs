using System;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.DictionarySerialization.Fields
{
    /// <summary>
    /// A value stored under a key of type TKey (e.g. an enum) in a SerializableDicObject.
    /// </summary>
    public interface IDicField<TKey>
    {
        TKey Key { get; }

        object Value { get; set; }

        Type ValueType { get; }
    }
}
