/*
 * Booster that shows the big creep's bomb-disposal defence when used, and stays locked while that
 * defence is already showing.
 */
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.CommonImpl.Players;

namespace Assets.Scripts.Scenes.MainScene.Boosters
{
    public class BombDisposableDefenseBooster : BoosterBase
    {
        public BombDisposableDefenseBooster() : base (global::BoosterType.BombDefence)
        {
        }

        protected override void DoInternal()
        {
            Singleton<Game>.Instance.GameController.BigCreep.BombDisposableDefence.Show(false);
        }

        protected override bool IsLocked
        {
            get { return Singleton<Game>.Instance.GameController.BigCreep.BombDisposableDefence.IsShowing; }
        }
    }
}
