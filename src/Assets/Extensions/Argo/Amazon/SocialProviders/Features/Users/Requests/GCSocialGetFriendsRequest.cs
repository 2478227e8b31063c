/*
 * Fails as soon as it is built, without contacting GameCircle, so a friends lookup on this
 * platform always reports failure.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;

namespace Assets.Extensions.Argo.Amazon.SocialProviders.Features.Users.Requests
{
    public class GCSocialGetFriendsRequest :
        SocialGetUsersRequest<GCSocialUsersProvider, GameCircleSocialPlatformProvider, IGameCircleSocialSettings>
    {
        public GCSocialGetFriendsRequest(GCSocialUsersProvider provider) : base(provider)
        {
            Complete(false);
        }

        public override List<SocialUser> Users
        {
            get { throw new NotImplementedException(); }
        }
    }
}
