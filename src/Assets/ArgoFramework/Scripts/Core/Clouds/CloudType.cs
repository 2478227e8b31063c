/*
 * Names the cloud backends; Undefined comes first, so it is the default zero value.
 */
namespace Assets.ArgoFramework.Scripts.Core.Clouds
{
    public enum CloudType
    {
        Undefined,
        ICloud,
        Google,
        Amazon
    }
}
