/*
 * A global game event reporting how a creep passed and which creep type it was. Both values are
 * fixed at construction, since their setters are private.
 */
using Assets.ArgoFramework.Scripts.Core.Events.Impl.GlobalEvents;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;

public class CreepPassEvent : GlobalGameEvent
{
    public CreepPassEvent(PassingType passingType, CreepType creepType)
    {
        this.PassingType = passingType;
        this.CreepType = creepType;
    }

    public PassingType PassingType { get; private set; }

    public CreepType CreepType { get; private set; }
}
