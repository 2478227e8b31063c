/*
 * Base result of a social platform call: a success flag and the platform it came from, both set
 * once in the constructor and read-only afterwards. The item-carrying responses extend it.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Responses
{
    public class SocialResponse : IResponse
    {
        private readonly bool isSuccess;
        private readonly SocialPlatformType platformType;

        public SocialResponse(bool isSuccess, SocialPlatformType platformType)
        {
            this.isSuccess = isSuccess;
            this.platformType = platformType;
        }

        public bool IsSuccess
        {
            get { return isSuccess; }
        }

        public SocialPlatformType PlatformType
        {
            get { return platformType; }
        }
    }
}
