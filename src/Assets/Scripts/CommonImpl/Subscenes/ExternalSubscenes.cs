/*
 * Holds resource paths of subscene root prefabs, passed to the subscene manager to change a view,
 * as the buy-level popup does with BuyLevel.
 */
using UnityEngine;

namespace Assets.Scripts.CommonImpl.Subscenes
{
    public class ExternalSubscenes {

        public const string Settings = "Prefabs/Subscenes/SettingsRoot";
        public const string BuyLevel = "Prefabs/Subscenes/BuyLevelRoot";
        public const string BoosterGift = "Prefabs/Subscenes/BoosterGiftRoot";
        public const string NewVersion = "Prefabs/Subscenes/NewVersionRoot";
        public const string NewPlanet = "Prefabs/Subscenes/NewPlanetRoot";
        public const string RegisterNotifications = "Prefabs/Subscenes/RegisterNotificationsRoot";
    }
}
