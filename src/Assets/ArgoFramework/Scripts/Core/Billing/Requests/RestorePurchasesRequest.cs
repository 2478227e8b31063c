/*
 * Base for a provider's request that restores earlier purchases. A subclass exposes the result as
 * a list of PurchasingResponse in Responses, read through IRestorePurchasesRequest.
 */
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.ArgoFramework.Scripts.Core.Billing.Requests
{
    public abstract class RestorePurchasesRequest<TProvider, TSettings> : Request<TProvider, TSettings>, IRestorePurchasesRequest        
        where TProvider : BillingProvider<TSettings>
        where TSettings : IBillingSettings
    {
        protected RestorePurchasesRequest(TProvider provider) : base(provider)
        {
        }
        /// <summary>
        /// A list rather than one response, since a restore can report several purchases.
        /// </summary>
        public abstract List<PurchasingResponse> Responses { get;}
      
    }
}
