using UnityEngine;

namespace ArgoFramework
{
    /// <summary>
    /// Sink of the messages that DebugController lets through.
    /// </summary>
    public interface IDebugLogger
    {
        void Log(LogType logType, string message, Object context);
    }
}
