/*
 * Base for keyed cloud entries. Key and IsEmpty are fixed when the entry is constructed, and each
 * subclass adds its own settable Value.
 */
namespace Assets.ArgoFramework.Scripts.Core.Clouds.Datas
{
    public abstract class CloudData
    {
        protected CloudData(string key, bool isEmpty)
        {
            Key = key;
            IsEmpty = isEmpty;
        }

        public string Key
        {
            get;
            private set;
        }

        public bool IsEmpty
        {
            get;
            private set;
        }
    }
}
