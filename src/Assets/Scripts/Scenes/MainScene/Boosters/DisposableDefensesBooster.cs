/*
 * Defence booster that shows every disposable defence in the big creep's current group, and
 * reports itself locked when all of them are already showing.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;

namespace Assets.Scripts.Scenes.MainScene.Boosters
{
    public class DisposableDefensesBooster : BoosterBase
    {
        public DisposableDefensesBooster() : base(BoosterType.Defence)
        {
        }

        protected override void DoInternal() {
            foreach (var defence in Singleton<Game>.Instance.GameController.BigCreep.CurrentGroup.DisposableDefences) {
                defence.Show();
            }
        }

        protected override bool IsLocked {
            get {
                // Unlocked as soon as one defence is hidden. An empty group leaves the loop
                // untouched and counts as locked.
                foreach (var defence in Singleton<Game>.Instance.GameController.BigCreep.CurrentGroup.DisposableDefences) {
                    if (!defence.IsShowing)
                        return false;
                }
                return true;
            }
        }
    }
}
