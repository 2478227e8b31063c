using Assets.Extensions.Argo.AzureService;
using AzureCommon;

namespace Assets.Scripts.CommonImpl.AzureService
{
    /// <summary>
    /// Base address used by the service client; GAME_SERVER_URL replaces it (see AzureHelper).
    /// </summary>
    class CreepAzureServiceSettings : IAzureServiceSettings
    {
        public string AppUrl
        {
            get
            {
                return AzureHelper.ServerUrl ?? "https://game-backend.example/";
            }
        }
    }
}
