/*
 * Keeps the logging setup in static fields and sends every overload through Write. Write drops a
 * message unless a logger is set, the message's rank reaches the minimum rank, and its context
 * type passes the allowed list chosen by its kind. Messages that pass go to the registered
 * IDebugLogger together with their Unity object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ArgoFramework
{
    /// <summary>
    /// Logs through the registered logger. A message passes when its kind is at least the minimum level and
    /// its context type is assignable to one of the contexts allowed for its kind. Messages without a context
    /// are logged under ILogContext. Usable before anything is configured (then everything passes to Unity).
    /// </summary>
    public static class DebugController
    {
        private static IDebugLogger logger = new UnityDebugLogger();
        private static LogType minLevel = LogType.Log;
        private static List<Type> allowedLogContexts = new List<Type> { typeof(ILogContext) };
        /// <summary>
        /// Warnings and errors start out sharing the same list object as plain logs. Each setter
        /// replaces a reference, so after SetAllowedLogContexts the three lists can differ.
        /// </summary>
        private static List<Type> allowedWarningContexts = allowedLogContexts;
        private static List<Type> allowedErrorContexts = allowedLogContexts;

        public static void RegisterLogger(LogType minLevel, IDebugLogger logger)
        {
            // Sets both the level and the sink; a null logger silences all output.
            DebugController.minLevel = minLevel;
            DebugController.logger = logger;
        }

        public static void SetAllowedLogContexts(List<Type> contexts)
        {
            allowedLogContexts = contexts;
        }

        public static void SetAllowedWarningContexts(List<Type> contexts)
        {
            allowedWarningContexts = contexts;
        }

        public static void SetAllowedErrorContexts(List<Type> contexts)
        {
            allowedErrorContexts = contexts;
        }

        public static void Log(string message, Object context = null)
        {
            Write(LogType.Log, typeof(ILogContext), message, context);
        }

        public static void Log(Type logContext, string message)
        {
            Write(LogType.Log, logContext, message, null);
        }

        public static void Log<T>(string message, Object context = null) where T : ILogContext
        {
            Write(LogType.Log, typeof(T), message, context);
        }

        public static void LogWarning(string message, Object context = null)
        {
            Write(LogType.Warning, typeof(ILogContext), message, context);
        }

        public static void LogWarning(Type logContext, string message)
        {
            Write(LogType.Warning, logContext, message, null);
        }

        public static void LogWarning<T>(string message, Object context = null) where T : ILogContext
        {
            Write(LogType.Warning, typeof(T), message, context);
        }

        public static void LogError(string message, Object context = null)
        {
            Write(LogType.Error, typeof(ILogContext), message, context);
        }

        public static void LogError(Type logContext, string message)
        {
            Write(LogType.Error, logContext, message, null);
        }

        public static void LogError<T>(string message, Object context = null) where T : ILogContext
        {
            Write(LogType.Error, typeof(T), message, context);
        }

        // Log < Warning < Error (Assert and Exception count as errors).
        private static int Rank(LogType logType)
        {
            return logType == LogType.Log ? 0 : logType == LogType.Warning ? 1 : 2;
        }

        private static void Write(LogType logType, Type logContext, string message, Object context)
        {
            // Example: with minLevel Warning (rank 1), a Log message (rank 0) returns here, while
            // Warning and Error go on to the context check.
            if (logger == null || Rank(logType) < Rank(minLevel))
            {
                return;
            }
            var allowed = logType == LogType.Log ? allowedLogContexts
                : logType == LogType.Warning ? allowedWarningContexts : allowedErrorContexts;
            // An allowed entry admits its own type and every type derived from it. With the
            // default list holding ILogContext, every context implementing it passes, while a list
            // holding only SingletonLogContext drops messages logged under ILogContext itself. A
            // null list drops every message of that kind.
            if (allowed != null && allowed.Exists(t => t.IsAssignableFrom(logContext)))
            {
                logger.Log(logType, message, context);
            }
        }
    }
}
