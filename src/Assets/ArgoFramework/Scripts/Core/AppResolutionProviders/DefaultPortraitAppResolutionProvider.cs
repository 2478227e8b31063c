/*
 * Reports HD when the screen is wider than 720 pixels, so 1080 counts and exactly 720 does not.
 */
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.AppResolutionProviders
{
    public class DefaultPortraitAppResolutionProvider : IAppResolutionProvider
    {
        #region Implementation of IAppResolutionProvider

        public bool IsHD()
        {
            return Screen.width > 720;
        }

        #endregion
    }
}
