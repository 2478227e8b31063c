using UnityEngine;

namespace ArgoFramework
{
    /// <summary>
    /// One line of the in-app log.
    /// </summary>
    public class LogMessage
    {
        public LogType LogType { get; set; }
        public string Text { get; set; }
        public string StackTrace { get; set; }
    }
}
