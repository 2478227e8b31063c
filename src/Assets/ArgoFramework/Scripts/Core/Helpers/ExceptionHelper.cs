/*
 * Throws an exception in debug builds and only logs it in other builds, through DebugController
 * with a log context type. The generic and context-free overloads both go through the Type-based
 * one.
 */
using System;
using UnityEngine;

using ArgoFramework;
using ExCmp = System.Exception;

namespace Assets.ArgoFramework.Scripts.Core.Helpers
{
    public static class ExceptionHelper
    {
        public static void MaybeThrow(Type logContext, ExCmp ex)
        {
            if (Debug.isDebugBuild)
            {
                // Rebuilds an exception of the same type with the original as its inner exception,
                // which needs a (string, Exception) constructor on that type.
                throw (ExCmp)Activator.CreateInstance(ex.GetType(), ex.Message, ex);
            }
            else
            {
                DebugController.LogError(logContext, ex.ToString());
            }
        }

        public static void MaybeThrow<TLogContext>(ExCmp ex)
            where TLogContext : ILogContext
        {
            MaybeThrow(typeof(TLogContext), ex);
        }

        public static void MaybeThrow(ExCmp ex)
        {
            MaybeThrow(typeof(ILogContext), ex);
        }
    }
}
