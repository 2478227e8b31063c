/*
 * Wraps the plugin's Google Play player as a framework user, reading the ID and name from it on
 * each access.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using UnityEngine;

namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.SocialProviders.Features.Users
{
    public class GPSocialUser : SocialUser
    {
        private readonly GooglePlayerTemplate player;

        public GPSocialUser(GooglePlayerTemplate player) : base(SocialPlatformType.GooglePlay)
        {
            this.player = player;
        }

        public override string ID { get { return player.playerId; } }

        public override string Name { get { return player.name; } }

        /// <summary>
        /// Only one display name is read here, so Name and Nickname return the same value.
        /// </summary>
        public override string Nickname { get { return player.name; } }

        /// <summary>
        /// Avatars are not loaded for Google Play.
        /// </summary>
        public override Texture2D Avatar { get { return null; } }

        /// <summary>
        /// Does nothing; Avatar stays null after a call.
        /// </summary>
        public override void LoadAvatar()
        {
        }
    }
}
