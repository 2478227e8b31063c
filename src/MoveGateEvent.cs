/*
 * A global game event with no data; raising it is the whole message.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;

public class MoveGateEvent : GlobalGameEvent { 

}
