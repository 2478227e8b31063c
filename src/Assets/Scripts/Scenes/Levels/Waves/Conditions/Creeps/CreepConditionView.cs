using Assets.ArgoFramework.Scripts.Core.Singletons;
using UnityEngine;

namespace Assets.Scripts.Scenes.Levels.Waves.Conditions.Creeps
{
    /// <summary>
    /// The icon of a creep type (its pool's ConditionSpriteName) and "count/need", or only the
    /// count once every star is won.
    /// </summary>
    public class CreepConditionView : MonoBehaviour
    {
        public UISprite Icon;
        public UILabel Label;

        public void SetValue(CreepType creepType, int count, int? need)
        {
            Icon.spriteName = Singleton<Game>.Instance.GameController.SpawnController.PoolsDic[creepType].ConditionSpriteName;
            Label.text = need == null ? count.ToString() : count + "/" + need;
        }
    }
}
