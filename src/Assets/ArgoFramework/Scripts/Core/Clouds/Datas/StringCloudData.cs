/*
 * A cloud entry holding a string value; IsEmpty defaults to false.
 */
namespace Assets.ArgoFramework.Scripts.Core.Clouds.Datas
{
    public sealed class StringCloudData : CloudData
    {
        public StringCloudData(string key, string value, bool isEmpty = false)
            : base(key, isEmpty)
        {
            Value = value;
        }

        public string Value
        {
            get;
            set;
        }
    }
}
