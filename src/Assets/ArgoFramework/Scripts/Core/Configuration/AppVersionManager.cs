/*
 * A registry that maps each type to its current version number and, for each type, version numbers
 * to deserializers. Registering again for the same type or version replaces the earlier entry.
 */
using System;
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Configuration.BinarySerialization;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.Configuration
{
    public class AppVersionManager : ILogContext, IAppVersionManager
    {
        private readonly Dictionary<Type, int> registeredVersions = new Dictionary<Type, int>();
        private readonly Dictionary<Type, Dictionary<int, IVersionDeserializer>> deserializers = new Dictionary<Type, Dictionary<int, IVersionDeserializer>>();

        public int GetVersionFor(Type type)
        {
            int version;

            // An unregistered type gets version 0 and a logged warning rather than an exception.
            if (!registeredVersions.TryGetValue(type, out version))
            {
                version = 0;
                DebugController.LogWarning<AppVersionManager>("Version for " + type + " was not found");
            }

            return version;
        }

        public void RegisterVersionFor<T>(int version)
        {
            registeredVersions[typeof(T)] = version;
        }

        public IVersionDeserializer GetDeserializerFor(Type type, int version)
        {
            // Returns null when either the type or that version has no deserializer.
            return deserializers.ContainsKey(type) && deserializers[type].ContainsKey(version) ? deserializers[type][version] : null;
        }

        public void RegisterDeserializerFor<T>(int version, VersionDeserializer<T> versionDeserializer)
        {
            var type = typeof(T);
            // The inner map is created when the first deserializer for a type is registered.
            if (!deserializers.ContainsKey(type))
            {
                deserializers[type] = new Dictionary<int, IVersionDeserializer>();
            }
            deserializers[type][version] = versionDeserializer;
        }
    }
}
