/*
 * Empty IRequestContext implementation that adds no members of its own.
 */
using Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests;
using UnityEngine;


namespace Assets.ArgoFramework.Scripts.Core.Billing
{
    public class BillingManagerContext : IRequestContext
    {
    }
}
