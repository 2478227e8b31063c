using Assets.Extensions.Argo.AzureService;

namespace Assets.Scripts.CommonImpl.AzureService
{
    /// <summary>
    /// Base address used by the service client.
    /// </summary>
    class CreepAzureServiceSettings : IAzureServiceSettings
    {
        public string AppUrl
        {
            get
            {
                return "https://game-backend.example/";
            }
        }
    }
}
