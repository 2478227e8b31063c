// Stand-in for Stan's Assets common singleton (SA_Singleton) used by Stan's Android Native.
namespace Assets.Extensions.Argo.AndroidNative.AndroidNativeSocial.Extension.StansAssetsCommon
{
    public static class SA_Singleton<T> where T : class, new()
    {
        static T instance;

        public static T Instance { get { return instance ??= new T(); } }
    }
}
