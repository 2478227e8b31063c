/*
 * Wraps a factory of scenario items. Play asks the factory for a fresh item whenever there is no
 * current item or the current one is complete, then plays it. Stop and Pause are passed on to the
 * current item when one exists.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.SyncScenario;
using ArgoFramework;
using UnityEngine;

namespace Assets.Scripts.CommonImpl
{
    public class DynamicActionScenarioItem : ILogContext, ISyncOperation, ISyncScenarioItem
    {
        private readonly Func<ISyncScenarioItem> _func;
        private ISyncScenarioItem _item;

        public DynamicActionScenarioItem(Func<ISyncScenarioItem> func)
        {
            _func = func;
        }

        public bool IsComplete()
        {
            // With no item yet this reports complete, and that is what makes the first Play create
            // one.
            return _item == null || _item.IsComplete();
        }

        public void Play()
        {
            if (IsComplete())
            {
                _item = _func.Invoke();
            }
            _item.Play();
        }

        public void Stop()
        {
            if (_item != null)
            {
                _item.Stop();
            }
        }

        public void Pause()
        {
            if (_item != null)
            {
                _item.Pause();
            }
        }
    }
}
