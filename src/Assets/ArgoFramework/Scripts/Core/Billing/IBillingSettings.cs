/*
 * Exposes billing settings as a dictionary of ProductInfo objects keyed by string.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.ArgoFramework.Scripts.Core.Billing.Items;

namespace Assets.ArgoFramework.Scripts.Core.Billing
{
	public interface IBillingSettings
	{
		Dictionary<string,ProductInfo> ProductInfos { get; }
	}
}
