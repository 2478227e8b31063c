/*
 * Disposable defence that also shows the big creep's bomb defence when it stops a creep.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.Scripts.Scenes.MainScene.Catching.Defences
{
    public class CreepBombDisposableDefence : CreepDisposableDefence
    {
        public override bool ProcessTrigger(UnityEngine.Collider c) {
            // The && short-circuits, so a locked defence never reaches the base hit logic; the
            // bomb fires only when that logic reports a hit.
            var isShowedDefence = !IsLocked && base.ProcessTrigger(c);
            if (isShowedDefence) {
                Singleton<Game>.Instance.GameController.BigCreep.BombDefence.Show();
            }
            return isShowedDefence;
        }
    }
}
