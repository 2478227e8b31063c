/*
 * Kinds of gift, read from IGift.GiftType: boosters or coins.
 */
namespace Assets.Scripts.Scenes.Gifts
{
    public enum GiftType
    {
        Booster,
        Coin
    }
}
