/*
 * Gives the Android common plugin a fixed identifier string through the framework's plugin
 * interface, with no other behaviour.
 */
using Assets.ArgoFramework.Scripts.Core.Plugins;

namespace Assets.Extensions.Argo.AndroidNative.AndroidCommon
{
    public class AndroindCommonPlugin : IPlugin
    {
        #region IPlugin implementation

        private const string IDENTIFIER = "ANDROID_COMMON_DRAVONEX_PLUGIN";

        public string Identifier
        {
            get
            {
                return IDENTIFIER;
            }
        }

        #endregion
    }
}
