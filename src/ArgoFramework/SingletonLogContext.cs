namespace ArgoFramework
{
    /// <summary>
    /// Log context of the singleton base classes.
    /// </summary>
    public class SingletonLogContext : ILogContext
    {
    }
}
