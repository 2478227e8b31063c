/*
 * Generic function that yields a value of type T for a float time.
 */
namespace Assets.ArgoFramework.Scripts.Core.ArgoMath
{

    public interface IFunction<T>
    {        
        T GetValue(float time);
    }

}//Assets.ArgoFramework.Scripts.Core.ArgoMath
