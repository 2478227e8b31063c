/*
 * A BillingResponse that also carries one object, fixed at construction with the success flag and
 * returned as given, null included.
 */
namespace Assets.ArgoFramework.Scripts.Core.Billing.Responses
{
    public class BillingResponseWithItem<T> : BillingResponse where T : class
    {
        private readonly T item;

        public BillingResponseWithItem(bool isSuccess, T item) : base(isSuccess)
        {
            this.item = item;
        }

        public T Item
        {
            get { return item; }
        }
    }
}
