/*
 * A cloud entry whose value is a byte array, which stays settable after construction.
 */
namespace Assets.ArgoFramework.Scripts.Core.Clouds.Datas
{
    public sealed class BinaryCloudData : CloudData
    {
        public BinaryCloudData(string key, byte[] value, bool isEmpty = false)
            : base(key, isEmpty)
        {
            Value = value;
        }

        public byte[] Value
        {
            get;
            set;
        }
    }
}
