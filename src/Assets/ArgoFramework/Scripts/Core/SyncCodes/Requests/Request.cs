/*
 * Base class for requests: the constructor logs the runtime type name, Complete stores the outcome
 * and sets the flag that IsComplete returns, and Dispose does nothing unless a subclass overrides
 * it.
 */
using System;
using ArgoFramework;
using UnityEngine;

namespace Assets.ArgoFramework.Scripts.Core.SyncCodes.Requests
{
    /// <summary>
    /// Inherit this class for requests
    /// You must call Complete(bool isSuccess) when request is complete
    /// </summary>
    public abstract class Request : IDisposable, ILogContext, ISyncOperation, IRequest
    {
        public bool IsSuccess { get; private set; }
        /// <summary>
        /// Set only by Complete, so IsSuccess means something only once this is true.
        /// </summary>
        private bool isComplete;

        protected Request()
        {
            DebugController
                .Log(string
                        .Format("Start Request: {0}",
                                this
                                    .GetType()
                                    .Name));
        }

        /// <summary>
        /// Nothing guards a second call; it overwrites IsSuccess and logs again.
        /// </summary>
        protected void Complete(bool isSuccess)
        {
            IsSuccess = isSuccess;

            isComplete = true;

            DebugController
                .Log(string
                        .Format("Complete Request: {0} : {1}",
                                this
                                    .GetType()
                                    .Name,
                                isSuccess));
        }

        public bool IsComplete()
        {
            return isComplete;
        }

        public virtual void Dispose()
        {
        }
    }
}
