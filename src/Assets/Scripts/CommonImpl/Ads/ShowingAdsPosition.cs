namespace Assets.Scripts.CommonImpl.Ads
{
    /// <summary>
    /// Whether an interstitial is shown after or before a menu appears; stored as a number in the remote var.
    /// </summary>
    public enum ShowingAdsPosition
    {
        AfterShowMenu,
        BeforeShowMenu
    }
}
