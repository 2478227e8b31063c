/*
 * Settings singleton listing the booster packs, loaded from file "BoosterPackSettings" in folder
 * "Settings". Packs prefers the base class's VarResult and falls back to the list serialized in
 * the inspector. The indexer and the named pack properties all search that same Packs list by
 * product type.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.VarServers.Settings;
using Assets.Scripts.CommonImpl.Billing;
using UnityEngine.Serialization;

namespace Assets.Scripts.Scenes.MainScene.Boosters.Packs
{
    public class BoosterPackSettings :
        VarListSettingsSingleton<BoosterPackSettings, BoosterPackSettings.SettingsPath, BoosterPackInfo>
    {
        public class SettingsPath : ISettingsPath
        {
            public string GetFolder() {
                return "Settings";
            }

            public string GetFileName() {
                return "BoosterPackSettings";
            }
        }

        /// <summary>
        /// FormerlySerializedAs keeps data saved under the old field name "Packs" loading into
        /// _packs.
        /// </summary>
        [FormerlySerializedAs("Packs")] [UnityEngine.SerializeField]
        private List<BoosterPackInfo> _packs;

        public BoosterPackInfo StartBoosterPack {
            // The start pack is the one tagged ProductType.Undefined; it is null if no such entry
            // exists.
            get { return this[ProductType.Undefined]; }
        }

        public BoosterPackInfo FbBoosterPack {
            get { return this[ProductType.FbBoostersPack]; }
        }

        /// <summary>
        /// Returns the first pack with this product type in Packs, or null if none matches.
        /// </summary>
        public BoosterPackInfo this[ProductType productType] {
            get {
                return
                    Packs.Find(
                        i => i.ProductType == productType);
            }
        }

        public override string VarName {
            get { return "BoosterPackSettings"; }
        }

        /// <summary>
        /// Gives the base class the inspector-serialized list.
        /// </summary>
        protected override List<BoosterPackInfo> ItemsInternal {
            get { return _packs; }
        }

        public List<BoosterPackInfo> Packs {
            // Var-server data, when present, replaces the serialized list entirely; the two are
            // not merged.
            get { return VarResult ?? _packs; }
        }
    }
}
