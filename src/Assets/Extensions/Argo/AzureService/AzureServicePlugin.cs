/*
 * Wraps the Azure service settings as a plugin with a fixed identifier; AzureSerivceClient picks
 * the first such plugin from the platform configuration and reads the app URL from its settings.
 */
#region Usings

using Assets.ArgoFramework.Scripts.Core.Plugins;

#endregion

namespace Assets.Extensions.Argo.AzureService
{
    public class AzureServicePlugin : IPlugin
    {
        public const string IDENTIFIER = "AZURE_SERVICE_ARGO_PLUGIN";

        private readonly IAzureServiceSettings settings;

        public AzureServicePlugin(IAzureServiceSettings settings)
        {
            this.settings = settings;
        }

        public string Identifier
        {
            get { return IDENTIFIER; }
        }

        public IAzureServiceSettings Settings
        {
            get { return settings; }
        }
    }
}
