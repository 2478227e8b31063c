/*
 * A pool whose slots are made with the type's parameterless constructor.
 */
namespace Assets.ArgoFramework.Scripts.Core.Collections
{
    public class ObjectPool<T> : AbstractPool<T> where T : new()
    {
        protected ObjectPool(int additionalSize = 1) : base(additionalSize)
        { }

        protected override T createSlot()
        {
            return new T();
        }
    }
}
