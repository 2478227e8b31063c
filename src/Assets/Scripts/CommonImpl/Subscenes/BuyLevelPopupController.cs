/*
 * Controls the popup that asks for stars or a purchase for the current level. UpdateData fills in
 * the star requirement and product from the current level template. Both buttons run close, which
 * may buy the product, fades the subscene out with the UI blocked and then calls the context's
 * OnClose. UpdateData must have run with "ChangeOnClose" before a button is pressed, because close
 * reads the stored context.
 */
using System.Collections;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;
using Assets.Scripts.CommonImpl.Billing;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonUIImpl.CustomPopups;
using Assets.Scripts.Scenes.Levels;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Subscenes
{
    public class BuyLevelPopupController : CreepsLifecyclePopup, ISubsceneObjectController
    {
        private const string _LABEL_TEMPLATE = "Collect {0} stars";

        public UILabel Label;
        public BuyButtonController BuyButtonController;
        public GameObject BuyInfo;

        private BuyLevelPopupContext _context;
        private Vector3? labelCanBuyPosition;

        public void UpdateData(string eventType, object popupContext)
        {
            if (eventType != "ChangeOnClose") return;
            _context = (BuyLevelPopupContext) popupContext;

            // The ?? operator keeps the first stored position, so later calls never overwrite it
            // with a moved label position.
            labelCanBuyPosition = labelCanBuyPosition ?? Label.transform.localPosition;

            // With NeedStars 12 this reads "Collect 12 stars".
            Label.text = string.Format(_LABEL_TEMPLATE,
                PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.CurrentLevelTemplate.Condition.NeedStars);

            BuyButtonController.ProductType = PrefabSingleton<LevelsController, LevelsController.PrefabPath>
                .Instance.CurrentLevelTemplate.Condition.ProductType;
            BuyButtonController.UpdatedOnce = false;
            BuyButtonController.UpdateLabel();

            BuyInfo.SetActive(canBuy);
        }

        public void OnBuyButtonClick()
        {
            // Buying happens only when canBuy holds; otherwise this button just closes. The
            // coroutine runs on the SyncCode singleton, so it keeps running if this popup's object
            // is deactivated during the fade.
            Singleton<SyncCode>.Instance.StartCoroutine(close(canBuy));
        }

        public void OnCloseButtonClick()
        {
            Singleton<SyncCode>.Instance.StartCoroutine(close(false));
        }

        private static bool canBuy
        {
            // The CurrentLevel > 0 check short-circuits, so IsSatisfy never gets -1; at level 3 it
            // checks level 2.
            get { return SharedPlayer.CurrentLevel > 0 && Singleton<Scenes.Game>.Instance.Player.IsSatisfy(SharedPlayer.CurrentLevel - 1); }
        }

        private IEnumerator close(bool buying)
        {
            if (buying)
            {
                yield return Singleton<CreepBillingManager>.Instance.BuyItem(PrefabSingleton<LevelsController,
                    LevelsController.PrefabPath>.Instance.CurrentLevelTemplate.Condition.ProductType);
            }

            Singleton<InteractiveUIManager>.Instance.BlockUI();
            yield return Singleton<SubsceneManager>.Instance.UpdateView(SubsceneViewActionType.FADE,
                ExternalSubscenes.BuyLevel);
            Singleton<InteractiveUIManager>.Instance.UnblockUI();

            // OnClose runs whether or not a purchase happened, after the fade and unblock.
            if (_context.OnClose != null)
            {
                _context.OnClose();
            }
        }
    }
}
