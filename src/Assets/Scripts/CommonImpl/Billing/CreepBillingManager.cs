/*
 * Sells and restores in-app products for the game on top of the generic BillingManager. Init
 * registers ad removal, each booster pack in BoosterPackSettings and each level template that has
 * a product, keyed by ProductType. Each gets a default product and an action that grants the
 * purchase to the player, and ad removal and levels also get a validator that says whether they
 * can still be bought. Purchases go through a CoroutineQueue so they run one at a time: each
 * checks the validator, fetches the store product, runs a one-time restore, checks again and then
 * buys. Restores match the returned store IDs against the current CreepBillingSettings and replay
 * the same grant actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using ArgoFramework;

using Assets.ArgoFramework.Scripts.Core.Billing;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;
using Assets.ArgoFramework.Scripts.Core.Billing.Responses;
using Assets.ArgoFramework.Scripts.Core.Singletons;

using Assets.Scripts.CommonImpl.Ads;
using Assets.Scripts.CommonImpl.Analytics;
using Assets.Scripts.CommonImpl.Analytics.AnalyticsModules;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;

using Assets.Scripts.Scenes;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.MainScene.Boosters.Packs;

using UnityEngine;


namespace Assets.Scripts.CommonImpl.Billing
{
    public class CreepBillingManager : BillingManager<CreepBillingManager>
    {
        /// <summary>
        /// Maps each ProductType to the ID of its default product from addDefaultProduct; it is
        /// filled only during Init and read by GetDefaultProductID.
        /// </summary>
        private readonly Dictionary<ProductType, string> defaultProductIDs = new Dictionary<ProductType, string>();
        /// <summary>
        /// Serialises BuyItem calls so that one purchase coroutine runs at a time; it is created in
        /// Init, so BuyItem cannot be used before Init has run.
        /// </summary>
        private CoroutineQueue transactionsQueue;


        /// <summary>
        /// Grant action per ProductType, run after a successful purchase and for each matching
        /// restored item; a type with no entry is never granted.
        /// </summary>
        private Dictionary<ProductType, Action<PurchasingResponse>> actionsOnBuying;
        /// <summary>
        /// Optional check per ProductType that returns true while the product may still be bought;
        /// booster packs have no entry, so they pass validateProduct on the settings check alone.
        /// </summary>
        private Dictionary<ProductType, BuyingValidator> buyingValidators;

        /// <summary>
        /// Set when a store restore starts, so buyItemCoroutine restores at most once before
        /// purchases; it stays true even if that restore fails.
        /// </summary>
        private bool wasRestoring;


        /// <summary>
        /// Raised with the pack's ProductType after its boosters have been added to the player,
        /// from purchases and restores alike.
        /// </summary>
        public event Action<ProductType> BoostersBuyerd;
        /// <summary>
        /// Raised with the 0-based index into LevelsController.Levels of the level whose product
        /// was granted.
        /// </summary>
        public event Action<Int32> LevelBuyed;


        public CreepBillingManager()
        : base()
        {
        }


        /// <summary>
        /// base.Init runs first, and the queue exists before any product or action is registered,
        /// so nothing can be queued against a null queue after Init.
        /// </summary>
        protected override void Init(GameObject root)
        {
            base.Init(root);

            transactionsQueue = new CoroutineQueue(this);

            //Реклама
            addDefaultProduct(ProductType.RemoveAds, new ArgoBillingProduct(new ProductInfo(ProductType.RemoveAds.ToString(), ConsumptionType.NonConsumable),
                "com.ixlaria.creeps.iap.adsfree",
                "Без рекламы",
                "Отключить рекламу",
                "1",
                "USD"));

            // The pack and level loops below extend this with Add, which throws on a ProductType
            // already present, so every pack and level product type must be distinct and must
            // differ from RemoveAds.
            actionsOnBuying = new Dictionary<ProductType, Action<PurchasingResponse>>
            {

                {
                    ProductType.RemoveAds,
                    (response) =>
                    {
                        // Turns ads off for this session and records the purchase in
                        // BuyedProductTypes; the caller saves the player afterwards.
                        Singleton<CreepAdsManager>.Instance.IsAdsEnable = false;
                        Singleton<Game>.Instance.Player.BuyedProductTypes.Add(ProductType.RemoveAds);
                    }
                },
            };

            // Ad removal can be bought only while the player's AdsRemoved is false.
            buyingValidators = new Dictionary<ProductType, BuyingValidator>
            {
                {ProductType.RemoveAds, () => {return !Singleton<Game>.Instance.Player.AdsRemoved; } },
            };

            for (int i = 0; i < SettingsSingleton<BoosterPackSettings, BoosterPackSettings.SettingsPath>.Instance.Packs.Count; i++)
            {
                BoosterPackInfo pack = SettingsSingleton<BoosterPackSettings, BoosterPackSettings.SettingsPath>.Instance.Packs[i];

                // Packs without a product type are not for sale and get no product or action.
                if (pack.ProductType == ProductType.None)
                {
                    continue;
                }

                // Packs are consumable and get no validator, so they can be bought repeatedly; the
                // default ID ends in the lower-case enum name, e.g. BoostersPack1 gives a suffix
                // of boosterspack1.
                addDefaultProduct(pack.ProductType, new ArgoBillingProduct(new ProductInfo(pack.ProductType.ToString(), ConsumptionType.Consumable),
                    "com.ixlaria.creeps.iap." + pack.ProductType.ToString().ToLower(),
                    pack.ProductType.ToString(),
                    "Open " + pack.ProductType,
                    "0.99",
                    "USD"));

                // pack is declared inside the loop body, so each closure captures its own pack
                // rather than the last one.
                actionsOnBuying.Add(pack.ProductType, (response) =>
                {
                    DebugController.Log(pack.ProductType + " purchased!");
                    // Adds the pack's boosters to the player and counts the purchase in statistics
                    // and analytics before notifying listeners.
                    Singleton<Game>.Instance.Player.Boosters.Append(pack);
                    Singleton<Game>.Instance.Player.Statistic.IncrementValue(PlayerStatisticKey.BoosterPackBuyedCount, 1);

                    GameComplexityAnalitycsModule.Instance.ProcessEvent(GameComplexityAnalitycsGameEvents.OnBuyBooster, pack);

                    if (BoostersBuyerd != null)
                    {
                        BoostersBuyerd(pack.ProductType);
                    }
                });
            }
                        
            for (int i = 0; i < PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Levels.Count; i++)
            {
                // Copies i because a for-loop variable is shared across iterations; closures
                // capturing i would all see Levels.Count after the loop, while level keeps this
                // iteration's index.
                Int32 level = i;
                LevelTemplate template = PrefabSingleton<LevelsController, LevelsController.PrefabPath>.Instance.Levels[level];
                // Only templates whose condition names a product type can be bought; the rest are
                // skipped.
                ProductType productType = template.Condition.ProductType;

                if (productType == ProductType.None)
                {
                    continue;
                }

                // Levels are non-consumable, and their default ID is built from the template's
                // LeaderboardType rather than from the product type.
                addDefaultProduct(productType, new ArgoBillingProduct(new ProductInfo(productType.ToString(), ConsumptionType.NonConsumable),
                    "com.ixlaria.creeps.iap." + template.LeaderboardType.ToString().ToLower(),
                    template.LeaderboardType.ToString(),
                    "Open " + template.LeaderboardType,
                    "0.99",
                    "USD"));

                actionsOnBuying.Add(productType, (response) =>
                {
                    DebugController.Log(template.LeaderboardType + " purchased!");
                    // Marks the level product as owned, which makes its validator below return
                    // false from then on.
                    Singleton<Game>.Instance.Player.BuyedProductTypes.Add(productType);
                    AnalyticsUtils.SendOnBuyLevel(level);
                    // Assigns CurrentLevel to itself, so any effect comes only from the property's
                    // setter running again.
                    SharedPlayer.CurrentLevel = SharedPlayer.CurrentLevel;

                    if (LevelBuyed != null)
                    {
                        LevelBuyed(level);
                    }
                });

                // A level can be bought only while its product type is not yet in the player's
                // BuyedProductTypes.
                buyingValidators.Add(productType, () => { return !Singleton<Game>.Instance.Player.BuyedProductTypes.Contains(productType); });
            }


            // Prefetches the store's item list right after setup; the response is only logged.
            StartCoroutine(GetItems((response) =>
            {
                DebugController.Log<CreepBillingManager>(string.Format("getItems[{0}] is {1}", CurrentBillingType
                    , (response.IsSuccess ? "succeeded" : "failed")), null);
            }));
        }


        /// <summary>
        /// Registers the product with the base class and remembers its ID; because the indexer is
        /// used, a second call for the same ProductType replaces the remembered ID.
        /// </summary>
        private void addDefaultProduct(ProductType productType, ArgoBillingProduct product)
        {
            AddDefaultProduct(product);

            defaultProductIDs[productType] = product.ID;
        }

        /// <summary>
        /// A product is purchasable when the current settings give it a store ID and it either has
        /// no validator or its validator returns true; e.g. a bought level has an ID but fails its
        /// validator, while a booster pack with an ID always passes.
        /// </summary>
        private bool validateProduct(ProductType productType, CreepBillingSettings settings)
        {
            return (settings.ProductIDs.ContainsKey(productType)
                 && (!buyingValidators.ContainsKey(productType) || buyingValidators[productType]()));
        }

        /* PUBLIC */

        public string GetDefaultProductID(ProductType productType)
        {
            // Returns an empty string for a type that Init never registered.
            return (defaultProductIDs.ContainsKey(productType) ? defaultProductIDs[productType] : string.Empty);
        }

        public string GetProductID(ProductType productType)
        {
            // Settings that are not a CreepBillingSettings give an empty string, as does a type
            // with no mapped ID.
            var settings = CurrentSettings as CreepBillingSettings;

            return (settings == null || !settings.ProductIDs.ContainsKey(productType) ? string.Empty : settings.ProductIDs[productType]);
        }

        public void RestorePurchases()
        {
            // Runs on its own coroutine, outside the purchase queue.
            StartCoroutine(restorePurchasesCoroutine());
        }

        private IEnumerator restorePurchasesCoroutine()
        {
            CreepBillingSettings settings = CurrentSettings as CreepBillingSettings;

            if (settings == null)
            {
                yield break;
            }

            bool somethingCanBuy = false;

            // Skips the store round trip when every validator returns false, e.g. ads already
            // removed and all level products owned.
            foreach (var buyingValidator in buyingValidators.Values)
            {
                if (!buyingValidator())
                {
                    continue;
                }

                somethingCanBuy = true;
                break;
            }

            if (!somethingCanBuy)
            {
                yield break;
            }

            // The using block holds the waiting state for the whole restore and disposes it on
            // every exit, including the yield breaks.
            using (CreepsOverlieSingleton.Instance.WaitingRequest())
            {
                bool getItemsSuccess = false;

                // Items are fetched first, and if that fetch fails the restore is not attempted.
                yield return StartCoroutine(GetItems((response) =>
                {
                    DebugController.Log(string.Format("getItems[{0}] is {1}", CurrentBillingType
                         , (response.IsSuccess ? "succeeded" : "failed")));

                    getItemsSuccess = response.IsSuccess;
                }));

                if (!getItemsSuccess)
                {
                    yield break;
                }

                // Waits on the Coroutine returned by the overload below, which performs the store
                // restore.
                yield return restorePurchasesCoroutine(settings);
            }
        }

        /// <summary>
        /// Starts the store restore and, on success, grants each restored item by running the
        /// action of every ProductType whose settings ID equals the item's ProductID; the player is
        /// saved once after all items, even when none matched.
        /// </summary>
        private Coroutine restorePurchasesCoroutine(CreepBillingSettings settings)
        {
            // Set before the restore result arrives, so a failed restore still counts as done.
            wasRestoring = true;

            return StartCoroutine(RestorePurchases((responses) =>
            {
                DebugController.Log(string.Format("restorePurchases[{0}] is {1}", CurrentBillingType
                    , (responses.IsSuccess ? "succeeded" : "failed")));

                if (!responses.IsSuccess)
                {
                    return;
                }

                DebugController.Log(string.Format("Restore Products {0} in {1}", responses.Item.Count, CurrentBillingType));

                foreach (var responseItem in responses.Item)
                {
                    foreach (var id in settings.ProductIDs)
                    {
                        if (id.Value != responseItem.ProductID || !actionsOnBuying.ContainsKey(id.Key))
                        {
                            continue;
                        }

                        DebugController.Log(string.Format("Restore Product {0}({1}) in {2}", id.Key, responseItem.ProductID, CurrentBillingType));
                        actionsOnBuying[id.Key](responseItem);
                    }
                }

                Singleton<CreepPlayerManager>.Instance.SaveCurrentPlayer();
            }));
        }

        public Coroutine BuyItem(ProductType productType)
        {
            return transactionsQueue.Add(buyItemCoroutine(productType));
        }

        private IEnumerator buyItemCoroutine(ProductType productType)
        {
            CreepBillingSettings settings = CurrentSettings as CreepBillingSettings;

            // The early check avoids showing the waiting state for products that cannot be bought.
            if (settings == null || !validateProduct(productType, settings))
            {
                yield break;
            }

            using (CreepsOverlieSingleton.Instance.WaitingRequest())
            {
                BillingProduct product = null;

                // product stays null when the store fetch fails, because GetItem's callback is
                // then never run.
                yield return GetItem(productType, (pr) =>
                {
                    product = pr;
                });

                // Stops when nothing was found or when the product, which may be a default one,
                // does not belong to the active billing type.
                if (product == null || product.BillingType != CurrentBillingType)
                {
                    yield break;
                }

                // Before the first purchase, past purchases are restored so that already-owned
                // non-consumables are granted instead of bought again.
                if (!wasRestoring)
                {
                    yield return restorePurchasesCoroutine(settings);
                }

                // Checked again because the restore may have just granted this product, which
                // makes its validator return false.
                if (!validateProduct(productType, settings))
                {
                    yield break;
                }

                yield return StartCoroutine(BuyItem(product, (response) =>
                {
                    DebugController.Log(string.Format("buy {0} [{1}] is {2}", productType, CurrentBillingType
                         , (response.IsSuccess ? "succeeded" : "failed")));

                    // The grant action and the save run only on success; a failed purchase changes
                    // nothing.
                    if (response.IsSuccess && actionsOnBuying.ContainsKey(productType))
                    {
                        actionsOnBuying[productType](response.Item);
                        Singleton<CreepPlayerManager>.Instance.SaveCurrentPlayer();
                    }
                }));
            }
        }

        public Coroutine GetItem(ProductType productType, Action<BillingProduct> callback)
        {
            return StartCoroutine(getItemCoroutine(productType, callback));
        }

        /// <summary>
        /// Hands back the store product, or the default product when settings are missing, the type
        /// is not purchasable or the store list lacks its ID; if the store fetch fails, callback is
        /// not called at all.
        /// </summary>
        private IEnumerator getItemCoroutine(ProductType productType, Action<BillingProduct> callback)
        {
            CreepBillingSettings settings = CurrentSettings as CreepBillingSettings;

            if (settings == null || !validateProduct(productType, settings))
            {
                callback(GetDefaultProduct(GetDefaultProductID(productType)));

                yield break;
            }

            // The key is present here because validateProduct has just checked ProductIDs.
            string productId = settings.ProductIDs[productType];

            yield return StartCoroutine(GetItems((response) =>
            {
                DebugController.Log(string.Format("getItems[{0}] is {1}", CurrentBillingType
                    , (response.IsSuccess ? "succeeded" : "failed")));

                if (!response.IsSuccess)
                {
                    return;
                }

                DebugController.Log(string.Format("items.Cout = {0}", response.Items.Count));

                foreach (BillingProduct item in response.Items.Values)
                {
                    DebugController.Log(item.ToString());
                }

                callback(!response.Items.ContainsKey(productId) ? GetDefaultProduct(GetDefaultProductID(productType)) : response.Items[productId]);
            }));
        }
    }
}
