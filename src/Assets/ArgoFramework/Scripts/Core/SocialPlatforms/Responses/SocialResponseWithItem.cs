/*
 * Response carrying one reference-type result alongside the success flag and platform; the item is
 * stored as given and may be null.
 */
namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Responses
{
    public class SocialResponseWithItem<T> : SocialResponse where T : class
    {
        private readonly T item;

        public SocialResponseWithItem(bool isSuccess, SocialPlatformType platformType, T item) 
            : base(isSuccess, platformType)
        {
            this.item = item;
        }

        public T Item
        {
            get { return item; }
        }
    }
}
