namespace ArgoFramework
{
    /// <summary>
    /// Marker of a log context: DebugController filters messages by the context type they are logged under.
    /// </summary>
    public interface ILogContext
    {
    }
}
