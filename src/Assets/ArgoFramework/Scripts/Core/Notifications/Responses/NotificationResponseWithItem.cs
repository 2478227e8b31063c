/*
 * Response that adds a reference-typed result item to the success flag; nothing here stops the
 * item being null.
 */
namespace Assets.ArgoFramework.Scripts.Core.Notifications.Responses
{
    public class NotificationResponseWithItem<T> : NotificationResponse
        where T : class
    {
        private readonly T item;

        public NotificationResponseWithItem(bool isSuccess, T item)
            : base(isSuccess)
        {
            this.item = item;
        }

        public T Item
        {
            get { return item; }
        }
    }
}
