namespace Assets.Scripts.CommonImpl.VarServers.Types
{
    /// <summary>
    /// The game's remote vars; the number is sent to analytics as the tested var.
    /// </summary>
    public enum CreepArgoVarType
    {
        Undefined,
        LevelSettings,
        GiftSettings,
        AngleSettings,
        AdsSelectionStrategy,
        ShowingAdsStragyInterstitialVar,
        ShowingAdsStragyBannerVar
    }
}
