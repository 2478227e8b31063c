/*
 * Adapts a GameCircle player to the framework user type, reading the ID from the player ID and
 * giving the alias as both name and nickname. No avatar is offered: reading Avatar logs an error
 * and returns null, and LoadAvatar does nothing.
 */
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using UnityEngine;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Users
{
    public class GCSocialUser : SocialUser
    {
        private readonly AGSPlayer player;

        public GCSocialUser(AGSPlayer player) : base(SocialPlatformType.GameCircle)
        {
            this.player = player;
        }

        public override string ID
        {
            get { return player.playerId; }
        }

        public override string Name
        {
            get { return player.alias; }
        }

        public override string Nickname
        {
            get { return player.alias; }
        }

        public override Texture2D Avatar
        {
            get
            {
                DebugController.LogError(
                    "GameCircle social user's avatar not supported");
                return null;
            }
        }


        public override void LoadAvatar()
        {
        }
    }
}
