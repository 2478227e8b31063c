using UnityEngine;

namespace Assets.Scripts.Scenes.MainScene.Creeps.Spawning
{
    public delegate void TriggerActivatedAction(Collider collider);
}
