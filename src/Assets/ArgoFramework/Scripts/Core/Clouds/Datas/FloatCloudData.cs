/*
 * A cloud entry holding a float value; IsEmpty defaults to false.
 */
namespace Assets.ArgoFramework.Scripts.Core.Clouds.Datas
{
    public sealed class FloatCloudData : CloudData
    {
        public FloatCloudData(string key, float value, bool isEmpty = false)
            : base(key, isEmpty)
        {
            Value = value;
        }

        public float Value
        {
            get;
            set;
        }
    }
}
