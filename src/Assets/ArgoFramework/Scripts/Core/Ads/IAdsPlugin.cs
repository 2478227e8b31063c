/*
 * Plugin contract that builds ad providers for a given manager. It returns a sequence, so one
 * plugin may yield several providers.
 */
using Assets.ArgoFramework.Scripts.Core.Plugins;
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.Ads
{

    public interface IAdsPlugin : IPlugin
    {
        IEnumerable<IAdsProvider> CreateAdsProviders(IAdsManager manager);
    }  

}//Assets.ArgoFramework.Scripts.Core.Ads
