/*
 * Names the server asset catalog for each platform and lists all of them through the
 * constants-container interface.
 */
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.ConstantsContainers;
using Assets.ArgoFramework.Scripts.Core.ServerAssets.Updaters;

namespace Assets.Scripts.CommonImpl.ServerAssets.Updaters
{
    public class CreepsAzureAssetsCatalogs : IConstantsContainer, IAzureAssetsCatalogs
    {
        public const string WINDOWS_OUR_PRODUCTS = "argostudioassets";
        public const string IOS_OUR_PRODUCTS = "roll-the-wall-ios";
        public const string GOOGLE_PLAY_OUR_PRODUCTS = "roll-the-wall-android";
        public const string AMAZON_OUR_PRODUCTS = "roll-the-wall-amazon";
        private static List<string> constans;

        /// <summary>
        /// Builds the list on the first call and returns the same static instance afterwards, so a
        /// change one caller makes to it is seen by every later caller.
        /// </summary>
        public List<string> GetConstants()
        {
            return constans ?? (constans = new List<string>
            {
                WINDOWS_OUR_PRODUCTS,
                IOS_OUR_PRODUCTS,
                GOOGLE_PLAY_OUR_PRODUCTS,
                AMAZON_OUR_PRODUCTS
            });
        }
    }
}
