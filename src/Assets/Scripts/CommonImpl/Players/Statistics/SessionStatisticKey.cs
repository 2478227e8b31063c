/*
 * Keys of statistics counted during one game session.
 */
namespace Assets.Scripts.CommonImpl.Players.Statistics
{
    public enum SessionStatisticKey
    {
        BoostersCount,
        MeteorsCount,
        CreepBoostersCount
    }
}
