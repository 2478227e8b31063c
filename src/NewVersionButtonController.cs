/*
 * Opens the new-version popup when the app's bundle version is lower than the version held by
 * AzureVersionLoader.
 */
using System;
using Assets.ArgoFramework.Scripts.Core.PlatformConfigurations;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.Versification;
using Assets.Scripts.CommonImpl.Subscenes;

public class NewVersionButtonController : ShowSubsceneButton
{
	/// <summary>
	/// Static, so across all instances at most one comparison runs; it is set before parsing, so a
	/// malformed version is not retried.
	/// </summary>
	private static bool _versionValidated;

	protected override string SubsceneName
	{
		get { return "Prefabs/Subscenes/NewVersionRoot"; }
	}

	protected override object CreateContext()
	{
		return new NewVersionPopupContext { OnClose = OnClose };
	}

	public bool VerifyVersion()
	{
        if (_versionValidated ||
			string.IsNullOrEmpty(AzureVersionLoader.Instance.Version) || string.IsNullOrEmpty(PlatformSettings.Instance.BundleVersion))
			return false;
		_versionValidated = true;
		try
		{
            // System.Version compares part by part, e.g. bundle 1.2 against remote 1.10 is lower
            // and opens the popup; parse errors fall to the catch.
            if (new Version(PlatformSettings.Instance.BundleVersion).CompareTo(new Version(AzureVersionLoader.Instance.Version)) < 0)
			{
				OnClick();
				return true;
			}
		}
		catch (Exception)
		{
			return false;
		}
		return false;
	}
}
