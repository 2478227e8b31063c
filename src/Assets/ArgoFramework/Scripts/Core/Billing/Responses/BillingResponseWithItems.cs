/*
 * A BillingResponse that also carries a dictionary of objects by string key; Items returns the
 * very dictionary passed in, not a copy.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Responses
{
    public class BillingResponseWithItems<T> : BillingResponse where T : class
    {
        private readonly Dictionary<string, T> items;
        public BillingResponseWithItems(bool isSuccess, Dictionary<string, T> items) : base(isSuccess)
        {
            this.items = items;
        }

        public Dictionary<string, T> Items
        {
            get { return items; }
        }
    }
}
