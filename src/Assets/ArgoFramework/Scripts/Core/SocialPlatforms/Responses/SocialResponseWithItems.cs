/*
 * Response carrying a list of results; FriendScoresManager reads Items[0] and Count from responses
 * of this shape, so success with an empty list is possible and checked there.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Responses
{
    public class SocialResponseWithItems<T> : SocialResponse where T : class
    {
        private readonly List<T> items;

        public SocialResponseWithItems(bool isSuccess, SocialPlatformType platformType, List<T> items)
            : base(isSuccess, platformType)
        {
            this.items = items;
        }

        public List<T> Items
        {
            get { return items; }
        }
    }
}
