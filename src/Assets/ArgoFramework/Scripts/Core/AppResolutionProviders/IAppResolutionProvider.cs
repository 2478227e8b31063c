/*
 * Contract that reports whether the app runs at HD resolution.
 */
namespace Assets.ArgoFramework.Scripts.Core.AppResolutionProviders {
    
    public interface IAppResolutionProvider {

        bool IsHD();

    }

}
