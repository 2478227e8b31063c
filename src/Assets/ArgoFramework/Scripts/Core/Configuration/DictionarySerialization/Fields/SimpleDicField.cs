using System;

namespace Assets.ArgoFramework.Scripts.Core.Configuration.DictionarySerialization.Fields
{
    /// <summary>
    /// A field holding a TValue, starting at the default value given.
    /// </summary>
    public class SimpleDicField<TValue, TKey> : IDicField<TKey>
    {
        public SimpleDicField(TKey key, TValue defaultValue)
        {
            Key = key;
            Value = defaultValue;
        }

        public TKey Key { get; private set; }

        public object Value { get; set; }

        public Type ValueType
        {
            get { return typeof(TValue); }
        }
    }
}
