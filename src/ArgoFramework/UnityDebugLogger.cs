using UnityEngine;

namespace ArgoFramework
{
    /// <summary>
    /// Writes to the Unity console (and so to Application log callbacks such as AppLogWidget).
    /// </summary>
    public class UnityDebugLogger : IDebugLogger
    {
        public void Log(LogType logType, string message, Object context)
        {
            switch (logType)
            {
                case LogType.Log:
                    Debug.Log(message, context);
                    break;
                case LogType.Warning:
                    Debug.LogWarning(message, context);
                    break;
                default:
                    Debug.LogError(message, context);
                    break;
            }
        }
    }
}
