/*
 * Registers the Argo variable-server provider: the plugin keeps the settings passed to its
 * constructor and gives them to a new ArgoServerProvider on each call of CreateVarServerProvider.
 */
#region Usings

using Assets.ArgoFramework.Scripts.Core.VarServers;
using Assets.Extensions.Argo.ArgoVarServer.VarServerProvider;

#endregion

namespace Assets.Extensions.Argo.ArgoVarServer
{
    public class ArgoVarServerPlugin : IVarServerPlugin
    {
        /// <summary>
        /// Fixed identifier that Identifier returns.
        /// </summary>
        public const string IDENTIFIER = "ARGO_VAR_SERVER_ARGO_PLUGIN";

        private readonly IArgoVarServerSettings settings;

        public ArgoVarServerPlugin(IArgoVarServerSettings settings)
        {
            this.settings = settings;
        }

        public string Identifier
        {
            get { return IDENTIFIER; }
        }

        public IVarServerProvider CreateVarServerProvider()
        {
            return new ArgoServerProvider(settings);
        }
    }
}
