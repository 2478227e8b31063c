using System;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ConstantsContainers
{
    /// <summary>
    /// Inspector choice of a string field's value among the constants of the instance registered in the
    /// IoCContainer for the given type.
    /// </summary>
    public class ChooseFromRegisteredListAttribute : PropertyAttribute
    {
        public ChooseFromRegisteredListAttribute(Type registeredType)
        {
            RegisteredType = registeredType;
        }

        public Type RegisteredType { get; private set; }
    }
}
