/*
 * Defines score-style goals and a static catalogue of them, and rates a player's progress toward a
 * goal as a percentage. Each Achievement reads one entry of the player's statistics by
 * StatisticKey and compares it with its threshold Value. AchievementStorage groups the goals by
 * statistic in AllAchievements, and its static constructor flattens them into the Achievements
 * lookup keyed by AchievementKey.
 */
using System.Collections.Generic;
using Assets.Scripts.CommonImpl.Players;
using Assets.Scripts.CommonImpl.Players.Statistics;
using UnityEngine;

/// <summary>
/// A single goal: a statistic, a threshold and an identifier, plus the direction of the comparison.
/// </summary>
public class Achievement
{
    public PlayerStatisticKey StatisticKey;
    public int Value;
    public AchievementKey Key;
    /// <summary>
    /// When true, progress grows toward the threshold; when false, the goal is met only while the
    /// statistic stays at or below Value.
    /// </summary>
    public bool ShouldBeMore = true;

    /// <summary>
    /// Returns 0–100. With ShouldBeMore false the result is all-or-nothing: 100 if the statistic is
    /// at most Value, otherwise 0.
    /// </summary>
    public float GetProgress(Player player) {
        if (!ShouldBeMore)
        {
            return player.Statistic[StatisticKey] <= Value ? 100 : 0;
        }
        // The statistic is read into a float so that the division below keeps its fraction instead
        // of truncating.
        float all = player.Statistic[StatisticKey];
        // Progress is linear and capped at 100. For example, 250 of 500 meteors gives 250 / 500 *
        // 100 = 50, and 600 of 500 gives 100.
        return all < Value ? (all / Value) * 100 : 100;
    }
}

public static class AchievementStorage
{
    /// <summary>
    /// Goals are grouped by the statistic they track and ordered by rising threshold within each
    /// group.
    /// </summary>
    public static readonly Dictionary<PlayerStatisticKey, List<Achievement>> AllAchievements = new Dictionary<PlayerStatisticKey, List<Achievement>>() {
            {
                PlayerStatisticKey.MaxScore,
                new List<Achievement> {
                    new Achievement {Value = 50},
                    new Achievement {Key = AchievementKey.MaxScore100, Value = 100},
                    new Achievement {Key = AchievementKey.MaxScore150, Value = 150},
                    new Achievement {Key = AchievementKey.MaxScore200, Value = 200},
                    new Achievement {Key = AchievementKey.MaxScore250, Value = 250},
                    new Achievement {Key = AchievementKey.MaxScore300, Value = 300},
                    new Achievement {Key = AchievementKey.MaxScore350, Value = 350},
                    new Achievement {Key = AchievementKey.MaxScore400, Value = 400},
                }
            },
            {
                PlayerStatisticKey.AllMeteors,
                new List<Achievement>{
                    new Achievement {Key = AchievementKey.AllMeteors500, StatisticKey = PlayerStatisticKey.AllMeteors, Value = 500},
                    new Achievement {Key = AchievementKey.AllMeteors1000, StatisticKey = PlayerStatisticKey.AllMeteors, Value = 1000},
                    new Achievement {Key = AchievementKey.AllMeteors5000, StatisticKey = PlayerStatisticKey.AllMeteors, Value = 5000},
                    new Achievement {Key = AchievementKey.AllMeteors10000, StatisticKey = PlayerStatisticKey.AllMeteors, Value = 10000}
                }
            },
            {
                PlayerStatisticKey.AllSpaceShips,
                new List<Achievement>{
                    new Achievement {Key = AchievementKey.AllSpaceShips10, StatisticKey = PlayerStatisticKey.AllSpaceShips, Value = 10},
                    new Achievement {Key = AchievementKey.AllSpaceShips20, StatisticKey = PlayerStatisticKey.AllSpaceShips, Value = 20},
                    new Achievement {Key = AchievementKey.AllSpaceShips100, StatisticKey = PlayerStatisticKey.AllSpaceShips, Value = 100},
                    new Achievement {Key = AchievementKey.AllSpaceShips200, StatisticKey = PlayerStatisticKey.AllSpaceShips, Value = 200}
                }
            }
        };

    public static readonly Dictionary<AchievementKey,Achievement> Achievements = new Dictionary<AchievementKey, Achievement>();
    /// <summary>
    /// Builds the by-key lookup once, before either dictionary is first used.
    /// </summary>
    static AchievementStorage()
    {
        foreach (var keyValue in AllAchievements)
        {
            foreach (var achievement in keyValue.Value)
            {
                // The indexer assignment overwrites rather than throws, so if two goals share a
                // Key, the one visited later replaces the earlier one.
                Achievements[achievement.Key] = achievement;
            }
        }
    }
}
