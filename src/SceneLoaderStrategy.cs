using System.Collections;
using Assets.ArgoFramework.Scripts.Core.IoC;
using Assets.ArgoFramework.Scripts.Core.Singletons;
using Assets.ArgoFramework.Scripts.Core.SyncCodes;

/// <summary>
/// How a scene change is covered: the steps run before the old scene goes and after the new one is
/// ready. The base covers the change with the overlay's loading widget.
/// </summary>
public abstract class SceneLoaderStrategy
{
    public IEnumerator BeforeLoad()
    {
        var loadingWidget = getLoadingWidget();
        if (loadingWidget == null) yield break;

        yield return Singleton<SyncCode>.Instance.StartCoroutine(loadingWidget.BeforeUnload());
        yield return Singleton<SyncCode>.Instance.StartCoroutine(loadingWidget.BeforeLoad());
    }

    public IEnumerator AfterLoad()
    {
        var loadingWidget = getLoadingWidget();
        if (loadingWidget != null)
            yield return Singleton<SyncCode>.Instance.StartCoroutine(loadingWidget.AfterLoad());
    }

    private static ILoadingWidget getLoadingWidget()
    {
        var overlie = IoCContainer.GetInstance<IOverlieController>();
        return overlie == null ? null : overlie.GetLoadingWidget();
    }
}

/// <summary>
/// Between two ordinary scenes.
/// </summary>
public class DefaultSceneLoaderStrategy : SceneLoaderStrategy
{
}

/// <summary>
/// The substrate strategies keep the default cover: SceneManager keeps the substrate screenshot
/// itself (GetSubstrateScreenshot) for the scenes that draw it as a backdrop.
/// </summary>
public class SubstrateToSubstrateSceneLoaderStrategy : SceneLoaderStrategy
{
}

public class SubstrateToSubstrateDependantLoaderStrategy : SceneLoaderStrategy
{
}

public class SubstrateDependantToSubstrateSceneLoaderStrategy : SceneLoaderStrategy
{
}

public class SubstrateDependantToSubstrateDependantSceneLoaderStrategy : SceneLoaderStrategy
{
}
