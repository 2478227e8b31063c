/*
 * Maps each creep type to the pair of statistic keys, best value and running total, that records
 * it, in two steps: creep type to group type, then group type to key group. The Score group has no
 * creep type mapped here, so GetPlayerStatisticKeyGroup never returns it; callers reach it through
 * PlayerStatisticKeyGroups.
 */
using System.Collections.Generic;
using Assets.Scripts.Scenes.Levels;

namespace Assets.Scripts.CommonImpl.Players.Statistics
{
    public static class PlayerStatisticUtils
    {
        /// <summary>
        /// Only these four creep types are mapped, and Fighter is counted under the Nlos group.
        /// </summary>
        private static readonly Dictionary<CreepType, PlayerStatisticKeyGroupType> _playerStatisticKeyGroupTypes =
            new Dictionary<CreepType, PlayerStatisticKeyGroupType>
            {
                {CreepType.Meteor, PlayerStatisticKeyGroupType.Meteors},
                {CreepType.SpaceShip, PlayerStatisticKeyGroupType.SpaceShips},
                {CreepType.Fighter, PlayerStatisticKeyGroupType.Nlos},
                {CreepType.Rocket, PlayerStatisticKeyGroupType.Rockets}
            };

        /// <summary>
        /// Public so a group can be fetched by its group type, such as Score, without going through
        /// a creep type.
        /// </summary>
        public static readonly Dictionary<PlayerStatisticKeyGroupType, PlayerStatisticKeyGroup>
            PlayerStatisticKeyGroups =
                new Dictionary<PlayerStatisticKeyGroupType, PlayerStatisticKeyGroup>
                {
                    {
                        PlayerStatisticKeyGroupType.Score,
                        new PlayerStatisticKeyGroup
                        {
                            Max = PlayerStatisticKey.MaxScore,
                            All = PlayerStatisticKey.AllScore
                        }
                    },
                    {
                        PlayerStatisticKeyGroupType.Meteors,
                        new PlayerStatisticKeyGroup
                        {
                            Max = PlayerStatisticKey.MaxMeteors,
                            All = PlayerStatisticKey.AllMeteors
                        }
                    },

                    {
                        PlayerStatisticKeyGroupType.SpaceShips,
                        new PlayerStatisticKeyGroup
                        {
                            Max = PlayerStatisticKey.MaxSpaceShips,
                            All = PlayerStatisticKey.AllSpaceShips
                        }
                    },
                    {
                        PlayerStatisticKeyGroupType.Nlos,
                        new PlayerStatisticKeyGroup
                        {
                            Max = PlayerStatisticKey.MaxNlos,
                            All = PlayerStatisticKey.AllNlos
                        }
                    },
                    {
                        PlayerStatisticKeyGroupType.Rockets,
                        new PlayerStatisticKeyGroup
                        {
                            Max = PlayerStatisticKey.MaxRockets,
                            All = PlayerStatisticKey.AllRockets
                        }
                    }
                };

        /// <summary>
        /// Uses the dictionary indexer on both tables, so a creep type missing from the first one
        /// throws KeyNotFoundException. Example: CreepType.Rocket gives the group holding
        /// MaxRockets and AllRockets.
        /// </summary>
        public static PlayerStatisticKeyGroup GetPlayerStatisticKeyGroup(CreepType creepType)
        {
            return PlayerStatisticKeyGroups[_playerStatisticKeyGroupTypes[creepType]];
        }
    }
}
