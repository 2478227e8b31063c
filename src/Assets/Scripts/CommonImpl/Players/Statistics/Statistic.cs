/*
 * Stores long counters keyed by an int-based enum, treating any unset key as 0, and raises
 * ValueChanged when a value written through the indexer differs from what was stored. SetValue,
 * IncrementValue, SetMaxValue and SetMinValue all write through that indexer, while loading from a
 * dictionary, Deserialize and Clear change the values without raising events. Only stored keys are
 * serialized, as an int-keyed dictionary.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization;
using System.Runtime.CompilerServices;

namespace Assets.Scripts.CommonImpl.Players.Statistics
{
    public class Statistic<TKey> where TKey : struct, IFormattable, IConvertible, IComparable
    {
        public delegate void OnSetValueEventHandler(TKey key, long value);
        protected static readonly Dictionary<TKey, long> DefaultStatistics;

        public event OnSetValueEventHandler ValueChanged;

        protected readonly Dictionary<TKey, long> Values;

        /// <summary>
        /// The empty handler keeps ValueChanged from being null before any subscriber is added.
        /// </summary>
        public Statistic(Dictionary<int, long> statistic = null)
        {
            Values = new Dictionary<TKey, long>();
            ValueChanged += (key, value) => { };
            if (statistic == null)
            {
                return;
            }
            fromDictionary(statistic);
        }

        /// <summary>
        /// Copies the stored values of template but not its event subscribers.
        /// </summary>
        public Statistic(Statistic<TKey> template)
            : this()
        {
            Values = new Dictionary<TKey, long>(template.Values);
        }

        /// <summary>
        /// Runs once per key type; a TKey that is not an enum backed by int fails here, so the type
        /// cannot be used at all. Every enum member gets a default of 0.
        /// </summary>
        static Statistic()
        {
            DefaultStatistics = new Dictionary<TKey, long>();
            if (!typeof(TKey).IsEnum || Enum.GetUnderlyingType(typeof(TKey)) != typeof(int))
            {
                throw new ArgumentException("TKey must be enum:int");
            }
            var values = Enum.GetValues(typeof(TKey));
            DefaultStatistics = new Dictionary<TKey, long>(values.Length);
            foreach (TKey item in values)
            {
                DefaultStatistics[item] = 0;
            }
        }

        public long this[TKey key]
        {
            get
            {
                return !Values.ContainsKey(key)
                    ? DefaultStatistics[key]
                    : Values[key];
            }
            protected set
            {
                // An absent key counts as a change even when the new value equals the default, so
                // a first write of 0 still raises the event.
                var valueChanged = !Values.ContainsKey(key) || Values[key] != value;
                Values[key] = value;
                if (valueChanged)
                {
                    OnValueChanged(key, value);
                }
            }
        }

        protected virtual void OnValueChanged(TKey key, long value)
        {
            if (ValueChanged != null)
            {
                ValueChanged(key, value);
            }
        }

        public void SetValue(TKey key, long value)
        {
            this[key] = value;
        }

        public void IncrementValue(TKey key, long count = 1)
        {
            this[key] += count;
        }

        /// <summary>
        /// Writes only when the new value is larger and returns whether it wrote. Example: stored
        /// 50 and value 40 return false; value 60 stores 60 and returns true. SetMinValue mirrors
        /// this for smaller values.
        /// </summary>
        public bool SetMaxValue(TKey key, long value)
        {
            if (this[key] >= value)
            {
                return false;
            }
            this[key] = value;
            return true;
        }

        public bool SetMinValue(TKey key, long value)
        {
            if (this[key] <= value)
            {
                return false;
            }
            this[key] = value;
            return true;
        }

        /// <summary>
        /// Converts keys with IConvertible.ToInt32 and includes stored entries only, not the
        /// defaults.
        /// </summary>
        public Dictionary<int, long> GetValues()
        {
            var result = new Dictionary<int, long>(Values.Count);
            foreach (var pair in Values)
            {
                result[pair.Key.ToInt32(null)] = pair.Value;
            }
            return result;
        }

        public void Clear()
        {
            Values.Clear();
        }

        public void Serialize(System.IO.BinaryWriter writer)
        {
            writer.WriteBytes(DictionarySerializer.Serialize(GetValues()));
        }

        /// <summary>
        /// Merges the read entries over the current ones, without clearing first and without
        /// raising events.
        /// </summary>
        public void Deserialize(System.IO.BinaryReader reader)
        {
            fromDictionary(DictionarySerializer.Deserialize<int, long>(reader.ReadBytes()));
        }

        private void fromDictionary(Dictionary<int, long> statistic)
        {
            foreach (var pair in statistic)
            {
                Values[(TKey) Enum.ToObject(typeof(TKey), pair.Key)] = pair.Value;
            }
        }
    }
}
