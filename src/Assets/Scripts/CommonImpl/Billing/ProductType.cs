namespace Assets.Scripts.CommonImpl.Billing
{
    /// <summary>
    /// Sold products; None is not sold. Stored by number in saved players, so append new values.
    /// </summary>
    public enum ProductType
    {
        None,
        /// <summary>
        /// Another name of None, used for the starting booster pack.
        /// </summary>
        Undefined = None,
        RemoveAds,
        Level2,
        Level3,
        Level4,
        Level5,
        Level6,
        BoostersPack1,
        BoostersPack2,
        BoostersPack3,
        FbBoostersPack
    }
}
