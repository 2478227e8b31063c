/*
 * Base for a user on one social platform, holding its ID, name, nickname and avatar, with avatar
 * loading started by LoadAvatar and its end reported through OnAvatarLoaded. Two users are equal
 * when they have the same runtime type and the same ID, so instances can serve as dictionary keys.
 */
using System;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Users
{
    public abstract class SocialUser : SocialItem
    {
        /// <summary>
        /// Private backing delegate for OnAvatarLoaded; subclasses cannot invoke the event
        /// directly, so they call RaiseOnAvatarLoaded.
        /// </summary>
        private Action onAvatarLoaded;

        public abstract string ID
        {
            get;
        }

        public abstract string Name
        {
            get;
        }

        public abstract string Nickname
        {
            get;
        }

        public abstract Texture2D Avatar
        {
            get;
        }

        public event Action OnAvatarLoaded
        {
            add { onAvatarLoaded += value; }
            remove { onAvatarLoaded -= value; }
        }

        protected SocialUser(SocialPlatformType platformType) : base(platformType)
        {
        }

        /// <summary>
        /// Comparing runtime types means a user from one platform subclass never equals one from
        /// another, even if the IDs match.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj != null && GetType() == obj.GetType() && ID == ((SocialUser)obj).ID;
        }

        /// <summary>
        /// Combines type and ID hashes, consistent with Equals: equal users share type and ID and
        /// therefore hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return GetType().GetHashCode()*37 + ID.GetHashCode();
        }

        public abstract void LoadAvatar();

        /// <summary>
        /// The null check covers the case of no subscribers; the handlers are called with no
        /// arguments.
        /// </summary>
        protected void RaiseOnAvatarLoaded()
        {
            if(onAvatarLoaded != null)
            {
                onAvatarLoaded();
            }
        }
    }
}
