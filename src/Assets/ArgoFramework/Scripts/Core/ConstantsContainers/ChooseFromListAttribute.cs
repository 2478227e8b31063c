using System;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.ConstantsContainers
{
    /// <summary>
    /// Inspector choice of a string field's value among the constants of an IConstantsContainer type.
    /// </summary>
    public class ChooseFromListAttribute : PropertyAttribute
    {
        public ChooseFromListAttribute(Type constantsContainerType)
        {
            ConstantsContainerType = constantsContainerType;
        }

        public Type ConstantsContainerType { get; private set; }
    }
}
