/*
 * Facebook users provider. It turns user operations into request objects and coordinates login for
 * them. AuthorizeInternal queues callers while a login runs, waits for platform init if needed,
 * and calls every queued callback once login completes, after storing the returned user as
 * CurrentUser.
 */
using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;

namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users
{
  public class FBSocialUsersProvider : SocialUsersProvider<FBSocialPlatformProvider, IFBSocialSettings>
  {
    /// <summary>
    /// Pending login callers. Only the first one added starts a login; later ones just wait for the
    /// same completion.
    /// </summary>
    private readonly List<Action> authFinishedCallbacks = new List<Action>();
    public FBSocialUsersProvider(FBSocialPlatformProvider platformProvider) : base(platformProvider)
    {
    }

    public override ISocialAuthorizeRequest Authorize(bool onStart)
    {
      return new FBSocialAuthorizeRequest(onStart, this);
    }

    public override ISocialDeauthorizeRequest Deauthorize()
    {
      return new FBSocialDeauthorizeRequest( this);
    }

    public override ISocialGetUsersRequest GetUsers(string[] userIDs)
    {
      return new FBSocialGetUsersRequest(userIDs, this);
    }

    public override ISocialGetUsersRequest GetFriends()
    {
      return new FBSocialGetFriendsRequest(this);
    }

    public override ISocialFriendRequestRequest FriendRequest(string userID)
    {
      return new FBSocialFriendRequestRequest(userID, this);
    }

    public void AuthorizeInternal(Action callback)
    {
      // An already authorized caller runs its callback right away and is never queued.
      if (IsAuthorized)
      {
        callback();
        return;
      }
      authFinishedCallbacks.Add(callback);
      // A count above one means a login or an init wait is already under way, and this callback
      // will run when that finishes.
      if(authFinishedCallbacks.Count > 1)
      {
        return;
      }
      if (PlatformProvider.IsInited)
      {
        FBHelper.Login(onLoginComplete);
      }
      else
      {
        // The handler unsubscribes itself when init fires, so it runs at most once per
        // subscription.
        PlatformProvider.OnInited += waitIniting;
      }
    }

    /// <summary>
    /// If the platform finished init already authorized, the queued callbacks run and the list is
    /// cleared here. Login is still requested afterwards, and its completion sets CurrentUser and
    /// runs whatever has been queued since.
    /// </summary>
    private void waitIniting()
    {
      PlatformProvider.OnInited -= waitIniting;
      if (IsAuthorized)
      {
        authFinished();
      }
      FBHelper.Login(onLoginComplete);
    }

    private void onLoginComplete(FBSocialUser user)
    {
      // Stores whatever user the login callback passes. The callbacks take no arguments, so each
      // one must check IsAuthorized itself to learn the outcome.
      PlatformProvider.CurrentUser = user;
      authFinished();
    }

    private void authFinished()
    {
      // Callbacks run in the order they were queued. The list is cleared only after all have run.
      foreach (var action in authFinishedCallbacks)
      {
        action();
      }
      authFinishedCallbacks.Clear();
    }
  }
}
