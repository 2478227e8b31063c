namespace Assets.Scripts.CommonImpl.Billing
{
    /// <summary>
    /// False when the product is owned and must not be bought again.
    /// </summary>
    public delegate bool BuyingValidator();
}
