using System;
using System.Collections.Generic;

namespace Assets.Scripts.CommonImpl.Subscenes
{
	/// <summary>
	/// BoosterType is set when the popup is opened to buy that booster; it then closes on a
	/// matching purchase.
	/// </summary>
	public class SettingsPopupContext
	{
		public string Label;
		public List<int> IconButtons;
		public BoosterType? BoosterType;
		public Action<SettingsCloseType> OnClose;
		public bool IsPause;
	}
}
