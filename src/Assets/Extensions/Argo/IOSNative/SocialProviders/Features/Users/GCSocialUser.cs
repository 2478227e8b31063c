/*
 * Wraps a Game Center player as a framework user, mapping id, display name and alias, and
 * forwarding the player's photo-loaded event as the framework avatar-loaded event.
 */
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms;
using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users;
using UnityEngine;

namespace Assets.Extensions.Argo.IOSNative.SocialProviders.Features.Users
{
	public class GCSocialUser : SocialUser
	{
		private GK_Player template;

		public GCSocialUser(GK_Player template) : base(SocialPlatformType.GameCenter) {
			this.template = template;
			template.OnPlayerPhotoLoaded += result => { RaiseOnAvatarLoaded(); };
		}

		public override string ID => template.Id;

		public override string Name => template.DisplayName;


		public override string Nickname => template.Alias;

		public override Texture2D Avatar => template.SmallPhoto;

		/// <summary>
		/// Small photos win when both auto-load settings are on; with both off nothing loads and no
		/// avatar event follows.
		/// </summary>
		public override void LoadAvatar() {
			if (IOSNativeSettings.Instance.AutoLoadUsersSmallImages) {
				template.LoadPhoto(GK_PhotoSize.GKPhotoSizeSmall);
			} else if (IOSNativeSettings.Instance.AutoLoadUsersBigImages) {
				template.LoadPhoto(GK_PhotoSize.GKPhotoSizeNormal);
			}
		}
	}
}
