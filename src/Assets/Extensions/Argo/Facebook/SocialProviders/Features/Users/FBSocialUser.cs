/*
 * Facebook user with a lazily loaded avatar. Loading starts in the constructor whenever the id is
 * non-empty, and LoadAvatar can be called again later. A flag makes sure only one load is in
 * flight at a time, and RaiseOnAvatarLoaded fires when the helper returns a texture.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users.Requests;
using Assets.Extensions.Argo.Facebook.SocialProviders.Settings;
using UnityEngine;


namespace Assets.Extensions.Argo.Facebook.SocialProviders.Features.Users
{
  public class FBSocialUser:SocialUser
  {
    private readonly string id;
    private readonly string name;
    private readonly string nickname;
    private Texture2D avatar;
    private bool isLoading;

    public FBSocialUser(string id, string name, string nickname) : base(SocialPlatformType.Facebook)
    {
      this.id = id;
      this.name = name;
      this.nickname = nickname;
      // Users built with a null or empty id never start a load on their own; LoadAvatar can still
      // start one.
      if (!string.IsNullOrEmpty(id))
      {
        loadAvatar();
      }
    }

    public override string ID
    {
      get { return id; }
    }

    public override string Name
    {
      get { return name; }
    }

    public override string Nickname
    {
      get { return nickname; }
    }

    public override Texture2D Avatar
    {
      get { return avatar; }
    }

    public override void LoadAvatar()
    {
      loadAvatar();
    }

    private void loadAvatar()
    {
      // Skips the load while one is in flight or after an avatar has arrived. Repeated calls
      // therefore share one fetch.
      if (!isLoading && avatar == null )
      {
        isLoading = true;
        // Clears the flag and raises the event even if the texture is null. A later LoadAvatar
        // call can then try again.
        FBHelper.LoadPicture(ID, texture =>
        {
          avatar = texture;
          isLoading = false;
          RaiseOnAvatarLoaded();
        });
      }

    }
  }
}
