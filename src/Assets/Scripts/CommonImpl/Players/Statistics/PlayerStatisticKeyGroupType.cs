/*
 * Groups of player statistics, named as the Max and All key pairs of PlayerStatisticKey.
 */
namespace Assets.Scripts.CommonImpl.Players.Statistics
{
    public enum PlayerStatisticKeyGroupType
    {
        Score,
        Meteors,
        SpaceShips,
        Nlos,
        Rockets
    }
}
