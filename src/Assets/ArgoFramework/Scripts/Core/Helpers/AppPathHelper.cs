using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    /// <summary>
    /// Store page addresses of an application.
    /// </summary>
    public static class AppPathHelper
    {
        public enum TemplateType
        {
            HTTP
        }

        /// <summary>
        /// id is the App Store ID (Game Center) or the bundle ID (Google Play, GameCircle); other
        /// platforms give null.
        /// </summary>
        public static string GetPath(SocialPlatformType platformType, TemplateType templateType, string id)
        {
            switch (platformType)
            {
                case SocialPlatformType.GameCenter:
                    return "https://itunes.apple.com/app/id" + id;
                case SocialPlatformType.GooglePlay:
                    return "https://play.google.com/store/apps/details?id=" + id;
                case SocialPlatformType.GameCircle:
                    return "https://www.amazon.com/gp/mas/dl/android?p=" + id;
                default:
                    return null;
            }
        }
    }
}
