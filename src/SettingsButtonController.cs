/*
 * Opens the settings popup with icon buttons 0, 1 and 2 and a fixed label; the close type is
 * ignored.
 */
using System.Collections.Generic;
using Assets.Scripts.CommonImpl.Subscenes;

public class SettingsButtonController : ShowSubsceneButton
{
	protected override string SubsceneName
	{
		get
		{
            return "Prefabs/Subscenes/SettingsRoot";
		}
	}

	protected override object CreateContext()
	{
		return new SettingsPopupContext
		{
			IconButtons = new List<int> { 0, 1, 2 },
			OnClose = closeType => OnClose(),
			Label = "SHOP"
		};
	}
}
