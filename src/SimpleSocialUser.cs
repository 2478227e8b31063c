/*
 * A social user whose ID, name, nickname and avatar are fixed when it is built and that belongs to
 * no platform. SocialUserScoreWidget uses one as its "Best" placeholder.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;

using UnityEngine;

public class SimpleSocialUser : SocialUser
{
  public SimpleSocialUser(string id, string name, string nickname, Texture2D avatar)
    : base(SocialPlatformType.Undefined)
  {
    this.id = id;
    this.name = name;
    this.nickname = nickname;
    this.avatar = avatar;
  }

  public override string ID
  {
    get
    {
      return id;
    }
  }

  public override string Name
  {
    get
    {
      return name;
    }
  }

  public override string Nickname
  {
    get
    {
      return nickname;
    }
  }

  public override Texture2D Avatar
  {
    get
    {
      return avatar;
    }
  }

  /// <summary>
  /// There is nothing to load: the avatar is fixed and may be null, and this class never raises
  /// OnAvatarLoaded.
  /// </summary>
  public override void LoadAvatar()
  {
  }

  #region Private fields

  private readonly string id;
  private readonly string name;
  private readonly string nickname;
  private readonly Texture2D avatar;

  #endregion
}
