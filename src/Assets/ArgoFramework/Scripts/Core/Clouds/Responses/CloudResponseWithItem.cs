/*
 * Success flag plus a typed item. CloudManager.GetData fills the item on success and leaves it
 * null on failure.
 */
namespace Assets.ArgoFramework.Scripts.Core.Clouds.Responses
{
    public class CloudResponseWithItem<T> : CloudResponse
        where T : class
    {
        private readonly T item;

        public CloudResponseWithItem(bool isSuccess, T item)
            : base(isSuccess)
        {
            this.item = item;
        }

        public T Item
        {
            get
            {
                return item;
            }
        }
    }
}
