/*
 * Shows a booster gift popup. When the popup data changes on close, it picks the booster's icon
 * from a fixed map; it also supplies the label formats for the gift amount.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Tween;
using Assets.Scripts.Scenes.Gifts;
using Assets.Scripts.Scenes.Gifts.Types;
using Assets.Scripts.Scenes.MainScene.Teaching;
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Subscenes
{
    public class BoosterGiftPopupController : GiftPopupController
    {
        private static readonly Dictionary<BoosterType, string> _boosterSpriteNames =
            new Dictionary<BoosterType, string>
            {
                {BoosterType.Defence, "gift_boosters_disposable"},
                {BoosterType.BombDefence, "gift_boosters_bomb_disposable"}
            };

        public UISprite BoosterSprite;

        public override void UpdateData(string eventType, object popupContext)
        {
            base.UpdateData(eventType, popupContext);

            if (eventType != "ChangeOnClose") return;

            // Context.Gift must be an IBoosterGift whose type is Defence or BombDefence; any other
            // type makes the dictionary lookup throw KeyNotFoundException.
            var type = ((IBoosterGift) Context.Gift).BoosterType;
            BoosterSprite.spriteName = _boosterSpriteNames[type];
        }

        protected override string LabelFormat()
        {
            // A count of 3 shows as "+3".
            return "+{0}";
        }

        protected override string ShowVideoLabelFormat()
        {
            return "{0}";
        }
    }
}
