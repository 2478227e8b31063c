// Stand-in for Stan's iOS Native settings asset and its plain result and template types.
using System.Collections.Generic;

public class IOSNativeSettings
{
    static IOSNativeSettings instance;

    /// <summary>
    /// Instance is a new empty object here, not loaded from the plugin's settings asset.
    /// </summary>
    public static IOSNativeSettings Instance { get { return instance ??= new IOSNativeSettings(); } }

    public bool SendFakeEventsInEditor, UsePPForAchievements, AutoLoadUsersSmallImages, AutoLoadUsersBigImages;
    public string AppleId;
    public List<IOSProductTemplate> InAppProducts = new List<IOSProductTemplate>();
    public List<GK_AchievementTemplate> Achievements = new List<GK_AchievementTemplate>();
}

public class IOSProductTemplate
{
    public string Id, DisplayName, Description, CurrencyCode;
    public ISN_InAppType ProductType;
    public float Price;
}

public class ISN_Result
{
    public ISN_Result(bool success) { IsSucceeded = success; }

    public bool IsSucceeded { get; private set; }
    public bool IsFailed { get { return !IsSucceeded; } }
}
