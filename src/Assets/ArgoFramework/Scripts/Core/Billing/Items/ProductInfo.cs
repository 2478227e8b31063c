/*
 * Immutable value pairing an inner ID with a consumption type; being a struct, its default has a
 * null InnerID and the enum's zero ConsumptionType.
 */
namespace Assets.ArgoFramework.Scripts.Core.Billing.Items
{
    public struct ProductInfo
    {
        private readonly string innerID;
        private readonly ConsumptionType consumptionType;

        public ProductInfo(string innerID, ConsumptionType consumptionType)
        {
            this.innerID = innerID;
            this.consumptionType = consumptionType;
        }

        public ConsumptionType ConsumptionType
        {
            get { return consumptionType; }
        }

        public string InnerID
        {
            get { return innerID; }
        }
    }
}
