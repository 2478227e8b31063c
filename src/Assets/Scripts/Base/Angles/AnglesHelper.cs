/*
 * Works with a circle split into 72 indexed angle slots of 5 degrees each. Indices are wrapped
 * into range and converted to degrees, and a fixed table maps each defence group type to a group
 * info built from a number and a list of slot indices.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Scenes.Levels;
using Assets.Scripts.Scenes.MainScene.Creeps;
using UnityEngine;

namespace Assets.Scripts.Base.Angles
{
	public class AnglesHelper
	{
		public const int ANGLES_COUNT = 72;
		public const float MAX_ANGLE = 360f;

		public static readonly Dictionary<DefencesGroupType,DefencesGroupInfo> DefencesGroupInfos =
			new Dictionary <DefencesGroupType,DefencesGroupInfo>
			{
				{ DefencesGroupType.Half , 
					new DefencesGroupInfo(4, new []{52,53,54,55,56,
						16,17,18,19,20,
						68,69,70,71,0,
						1,2,3,4,
						32,33,34,35,36,37,38,39,40})},
				{ DefencesGroupType.TwoQuarters , 
					new DefencesGroupInfo(4,
						new [] { 
							68,69,70,71,0,
							1,2,3,4,16,
							17,18,19,20,32,
							33,34,35,36,37,
							38,39,40,52,53,
							54,55,56
						})},
				{ DefencesGroupType.ThreeSixths, 
					new DefencesGroupInfo(6, new []{
						68,69,70,71,0,
						1,2,3,4,10,
						11,12,13,14,23,
						24,25,32,33,34,
						35,36,37,38,39,
						40,47,48,49,58,
						59,60,61,62
					})},
				{ DefencesGroupType.FourEighth, 
					new DefencesGroupInfo(8, new []{
						68,69,70,71,0,
						1,2,3,4,7,
						8,9,10,11,16,
						17,18,19,20,25,
						26,27,28,29,32,
						33,34,35,36,37,
						38,39,40,43,44,
						45,46,47,52,53,
						54,55,56,61,62,
						63,64,65
					})}
			};

		/// <summary>
		/// Wraps any index into 0..71 by repeated adding or subtracting, e.g. 75 becomes 3 and -1
		/// becomes 71.
		/// </summary>
		public static int RealAngelIndex(int index)
		{
			while (index >= ANGLES_COUNT)
				index -= ANGLES_COUNT;
			while (index < 0)
				index += ANGLES_COUNT;
			return index;
		}

		public static float GetAngleByIndex(int index)
		{
			// The float multiply happens before the divide, so index 18 gives 90. The index is not
			// wrapped first, so 72 gives 360.
			return MAX_ANGLE*index/ANGLES_COUNT;
		}
	}
}
