using System;
using System.Collections.Generic;
using Assets.ArgoFramework.Scripts.Core.Helpers;
using Assets.ArgoFramework.Scripts.Core.VarServers.Serialization;
using Assets.ArgoFramework.Scripts.Core.VarServers.Vars;

namespace Assets.Scripts.CommonImpl
{
    /// <summary>
    /// Holds the remotely tunable thresholds for rating prompts, beat-friend scores and
    /// notifications. Current always holds an instance, falling back to the defaults when the Var
    /// has no value or cannot be parsed.
    /// </summary>
    public class ShowingRateStrategy : IVarSerializable
    {
        #region Var
		/// <summary>
		/// The default value.
		/// </summary>
		private static readonly ShowingRateStrategy _default = new ShowingRateStrategy
		{
			showRateStep = 999,
			scoreOnBeatFriend = 50,
			scoreOnBeatFriendStep = 7,
			notificationStep = 5
		};

		/// <summary>
		/// Define the static Var.
		/// </summary>
		public static readonly Var<Dictionary<string, object>> Var = new Var<Dictionary<string, object>>(
            "ShowingRateStrategy", _default.ToDictionary(), false);

		/// <summary>
        /// Gets the current.
        /// </summary>
        /// <value>The current.</value>
		public static ShowingRateStrategy Current { get; private set; }

        /// <summary>
        /// Initializes the <see cref="ShowingRateStrategy"/> class.
        /// </summary>
        static ShowingRateStrategy()
        {
            // Subscribe ValueChanged event.
			Var.ValueChanged += onValueChanged;
			// Initialize Static Value.
			onValueChanged();
        }

		/// <summary>
		/// Private so that instances only come from the defaults or from parsing the Var value.
		/// </summary>
		private ShowingRateStrategy()
		{
		}

		/// <summary>
		/// Invokes when the value of the Var was changed.
		/// </summary>
		private static void onValueChanged()
		{
			// A null Var value puts the defaults back, so Current is never left null.
			if (ReferenceEquals(Var.Value, null))
			{
				Current = _default;
			}
			else
			{
                ShowingRateStrategy tempValue;
                try
                {
                    // Any missing key or wrongly typed value in the remote dictionary throws here,
                    // and the whole object falls back to the defaults rather than being partly
                    // filled.
                    tempValue = Var.Value.FromDictionary(() => new ShowingRateStrategy());
                }
                catch(Exception e)
                {
                    // If this returns instead of throwing, the defaults are used in place of the
                    // bad remote value.
                    ExceptionHelper.MaybeThrow(e);
                    tempValue = _default;
                }

				// Current is only replaced when a field differs, so an equal new value keeps the
				// same instance.
				if (!Equals(Current, tempValue))
				{
					Current = tempValue;
				}
			}
		}
        #endregion

		/// <summary>
		/// Returns true if the first data and the second data is same.
		/// </summary>
		/// <returns><c>true</c>, if first and the second data are the same, <c>false</c> otherwise.</returns>
		/// <param name="first">first data.</param>
		/// <param name="second">second data.</param>
		public static bool Equals(ShowingRateStrategy first, ShowingRateStrategy second)
		{
			// Two nulls count as equal, and a null compared with a non-null counts as unequal.
			if (ReferenceEquals(first, null) && ReferenceEquals(second, null))
			{
				return true;
			}
			else if (!ReferenceEquals(first, null) && !ReferenceEquals(second, null))
			{
				return first.showRateStep == second.showRateStep &&
					first.scoreOnBeatFriend == second.scoreOnBeatFriend &&
					first.scoreOnBeatFriendStep == second.scoreOnBeatFriendStep &&
					first.notificationStep == second.notificationStep;
			}

			return false;
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="ShowingRateStrategy"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="ShowingRateStrategy"/>.</returns>
		public override string ToString()
        {
            return Assets.ArgoFramework.Scripts.Core.MiniJSON.Serialize(ToDictionary());
        }

		#region IVarSerializable implementation

		/// <summary>
		/// These short keys are the wire format of the Var. Renaming one makes older stored or
		/// remote values fail to parse and fall back to the defaults.
		/// </summary>
		const string _S_KEY = "s";
		const string _B_KEY = "b";
		const string _BS_KEY = "bs";
		const string _NS_KEY = "ns";

		private int showRateStep;
		private int scoreOnBeatFriend;
		private int scoreOnBeatFriendStep;
		private int notificationStep;

		public int ShowRateStep { get { return showRateStep; } }
		public int ScoreOnBeatFriend { get { return scoreOnBeatFriend; } }
		public int ScoreOnBeatFriendStep { get { return scoreOnBeatFriendStep; } }
		public int NotificationStep { get { return notificationStep; } }

        /// <summary>
        /// Persist the current <see cref="ShowingRateStrategy"/> as a <see cref="Dictionary{String, Object}"/>.
        /// </summary>
        /// <returns>The converted <see cref="Dictionary{String, Object}"/>.</returns>
        public Dictionary<string, object> ToDictionary()
		{
			var retValue = new Dictionary<string, object>();

			// Values are stored as long because FromDictionary unboxes them as long. A boxed int
			// here would make the (long) cast throw.
			retValue[_S_KEY] = (long)ShowRateStep;
			retValue[_B_KEY] = (long)scoreOnBeatFriend;
			retValue[_BS_KEY] = (long)scoreOnBeatFriendStep;
			retValue[_NS_KEY] = (long)notificationStep;

			return retValue;
		}

		/// <summary>
        /// Initilizes the object from the specified <see cref="Dictionary{String, Object}"/>.
        /// </summary>
        /// <param name="dic">The original <see cref="Dictionary{String, Object}"/>.</param>
        public void FromDictionary(Dictionary<string, object> dic)
		{
			// Each value must be boxed as a long; the outer (int) cast drops the high bits of
			// values outside the int range.
			showRateStep = (int)(long)dic[_S_KEY];
			scoreOnBeatFriend = (int)(long)dic[_B_KEY];
			scoreOnBeatFriendStep = (int)(long)dic[_BS_KEY];
			notificationStep = (int)(long)dic[_NS_KEY];
		}
		#endregion
    }
}
