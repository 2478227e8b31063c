/*
 * Full description of one level: leaderboard, unlock condition, defence group, boosters with
 * delays, revive rules and wave templates. ToDictionary and FromDictionary map each field to a
 * short key, writing numbers as longs and nested objects as dictionaries or object lists, so a
 * template can round-trip through the var system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.CommonImpl.Players.Statistics;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.Scripts.Scenes.Levels.Waves;
using Assets.Scripts.CommonImpl.SocialPlatforms;

namespace Assets.Scripts.Scenes.Levels
{
    [Serializable]
    public class LevelTemplate : IVarSerializable
    {
		private const string _L_KEY = "l";
		private const string _C_KEY = "c";
		private const string _D_KEY = "d";
		private const string _I_KEY = "i";
	    private const string _H_KEY = "h";
		private const string _T_KEY = "t";
		private const string _BST_KEY = "bst";
		private const string _SRS_KEY = "srs";
		private const string _NSR_KEY = "nsr";
		private const string _CRC_KEY = "crc";

        public LeaderboardType LeaderboardType;
        public LevelCondition Condition;
        public DefencesGroupType InDefencesGroupType;
        /// <summary>
        /// New templates start with two boosters, a BombDefence one and one of the enum's default
        /// value, each with a delay of 30.
        /// </summary>
        public List<BoosterInfo> Boosters = new List<BoosterInfo>{new BoosterInfo{BoosterType = BoosterType.BombDefence, Delay = 30} ,
            new BoosterInfo{Delay = 30}};

        /// <summary>
        /// Default revive rules: 30 score needed and one revive allowed.
        /// </summary>
        public int NeedScoreToRevive = 30;
        public int CanReviveCount = 1;

        public InfinityWaveTemplate InfinityWave;
        public HelpWaveTemplate HelpWaveTemplate;
        public List<TeachingWaveTemplate> TeachingWaveTemplates;

        public Dictionary<string, object> ToDictionary()
        {
            var returnValue = new Dictionary<string, object>();
            returnValue[_L_KEY] = (long)LeaderboardType;
            // Condition, InfinityWave and HelpWaveTemplate are called directly, so each must be
            // set before serializing.
            returnValue[_C_KEY] = Condition.ToDictionary();
            returnValue[_D_KEY] = (long)InDefencesGroupType;
            returnValue[_I_KEY] = InfinityWave.ToDictionary();
            returnValue[_H_KEY] = HelpWaveTemplate.ToDictionary();
            // Lists are written with the ToObjectList helper and read back below with
            // FromObjectList.
            returnValue[_T_KEY] = TeachingWaveTemplates.ToObjectList();
            returnValue[_BST_KEY] = Boosters.ToObjectList();
            returnValue[_NSR_KEY] = (long)NeedScoreToRevive;
            returnValue[_CRC_KEY] = (long)CanReviveCount;

            return returnValue;
        }

        public void FromDictionary(Dictionary<string, object> dic)
        {
            // Every key written by ToDictionary must be present, because the dictionary indexer
            // throws KeyNotFoundException for a missing key.
            LeaderboardType = (LeaderboardType)(int)(long)dic[_L_KEY];
            Condition = VarSerializableUtils.FromDictionary<LevelCondition>(
                (Dictionary<string, object>)dic[_C_KEY]);
            InDefencesGroupType = (DefencesGroupType)(int)(long)dic[_D_KEY];
            InfinityWave = VarSerializableUtils.FromDictionary<InfinityWaveTemplate>((Dictionary<string, object>)dic[_I_KEY]);
            HelpWaveTemplate = VarSerializableUtils.FromDictionary<HelpWaveTemplate>((Dictionary<string, object>)dic[_H_KEY]);
            TeachingWaveTemplates = ((List<object>)dic[_T_KEY]).FromObjectList<TeachingWaveTemplate>();
            // Replaces the default booster list with the stored one.
            Boosters = ((List<object>)dic[_BST_KEY]).FromObjectList<BoosterInfo>();
            NeedScoreToRevive = (int)(long)dic[_NSR_KEY];
            CanReviveCount = (int)(long)dic[_CRC_KEY];
        }
    }

}
