/*
 * A single shared GameEventCollection instance that acts as the global bus and adds no behaviour
 * of its own.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Core;

namespace Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents
{
    /// <summary>
    /// The application-wide event bus.
    /// </summary>
    public class GlobalEventManager : GameEventCollection
    {
        public static readonly GlobalEventManager Instance = new GlobalEventManager();
    }
}
