/*
 * Contract for wave conditions: told of each creep passing, advanced by Update with elapsed time,
 * polled through IsDone and cleared by Reset.
 */
using Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps;
using Assets.Scripts.Scenes.MainScene.Creeps.CreepTypes;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions
{
    public abstract class WaveCondition
    {
        public abstract bool Passed(CreepBase creep, PassingType type);
        public abstract void Update(float deltaTime);
        public abstract DoneType IsDone();
        public abstract void Reset();
    }
}
