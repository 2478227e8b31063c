/*
 * Holds a target GameObject and a method name, and later reaches the method through Unity's
 * SendMessage, so it is looked up by name only when Invoke runs.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core
{
    /// <summary>
    /// Calls a method by name on a GameObject (SendMessage), with the argument given here or at Invoke.
    /// </summary>
    public class Callback
    {
        private readonly GameObject target;
        private readonly string methodName;
        private readonly object argument;
        /// <summary>
        /// Set only by the three-argument constructor, so an argument given there is sent even when
        /// it is null, while the two-argument form sends none.
        /// </summary>
        private readonly bool hasArgument;

        public Callback(GameObject target, string methodName)
        {
            this.target = target;
            this.methodName = methodName;
        }

        public Callback(GameObject target, string methodName, object argument) : this(target, methodName)
        {
            this.argument = argument;
            hasArgument = true;
        }

        public void Invoke()
        {
            if (hasArgument)
            {
                Invoke(argument);
            }
            else
            {
                target.SendMessage(methodName);
            }
        }

        /// <summary>
        /// Ignores any stored argument and always sends the one given here.
        /// </summary>
        public void Invoke(object argument)
        {
            target.SendMessage(methodName, argument);
        }
    }
}
