/*
 * Updates a best-value statistic and a running-total statistic together from one value; for
 * example Max 5, All 20 and value 7 give 7 and 27.
 */
namespace Assets.Scripts.CommonImpl.Players.Statistics
{
    public class PlayerStatisticKeyGroup
    {
        public PlayerStatisticKey Max;
        public PlayerStatisticKey All;

        public void UpdateValues(Statistic<PlayerStatisticKey> statistic, long value)
        {
            statistic.SetMaxValue(Max, value);
            statistic.IncrementValue(All, value);
        }
    }
}
