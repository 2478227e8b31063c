using System;
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.IoC
{
    /// <summary>
    /// One instance per service type. A later registration of the same type replaces the earlier one.
    /// </summary>
    public static class IoCContainer
    {
        private static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static void Register<TService>(TService instance)
        {
            instances[typeof(TService)] = instance;
        }

        public static void Register<TService, TImpl>() where TImpl : TService, new()
        {
            Register<TService>(new TImpl());
        }

        public static bool Contains<TService>()
        {
            return instances.ContainsKey(typeof(TService));
        }

        public static TService GetInstance<TService>()
        {
            return (TService)GetInstance(typeof(TService));
        }

        /// <summary>
        /// Null when nothing is registered for the type.
        /// </summary>
        public static object GetInstance(Type serviceType)
        {
            object instance;
            instances.TryGetValue(serviceType, out instance);
            return instance;
        }
    }
}
