/*
 * Turns the JSON envelope sent by the client implementations back into Data, Error and CallbackId,
 * and keeps the raw string in RawResult. If the input is empty or does not parse to an object, all
 * three stay null. The internal constructor takes an error directly and leaves Data and CallbackId
 * null. Both constructors end in Init, which logs the finished result.
 */
using System.Collections.Generic;
using ArgoFramework;
using Assets.ArgoFramework.Scripts.Core;
using UnityEngine;

namespace Assets.Extensions.Argo.AzureService.AzureServices.Results
{
    public class AzureApiResult : IAzureApiResult, IInternalAzureApiResult
    {
        /// <summary>
        /// These keys must match the envelope keys that both clients write.
        /// </summary>
        public const string _CALLBACK_ID_KEY = "callback_id";
        public const string _DATA_KEY = "Data";
        public const string _ERROR_KEY = "Error";

        private object data;

        public AzureApiResult(string result)
        {
            string error = null;
            string callbackId = null;
            if(!string.IsNullOrEmpty(result))
            {
                // Anything that is not a JSON object, such as an array, yields null here, and Init
                // still runs with RawResult set.
                var response = MiniJSON.Deserialize(result) as Dictionary<string, object>;
                if (response != null)
                {
                    // Assigned before Init so that the log line in Init shows Data.
                    data = getDataValue (response);
                    error = getErrorValue (response);
                    callbackId = getCallbackId (response);
                }
            }

            Init(result, error, callbackId);
        }
		
        internal AzureApiResult(string result, string error)
        {
            Init(result, error, null);
        }

        public virtual string Error
        {
            get;
            protected set;
        }

        public virtual object Data
        {
            get
            {
                return data;
            }
            protected set
            {
                data = value;
            }
        }

        public virtual string RawResult
        {
            get;
            protected set;
        }
		
        public virtual string CallbackId
        {
            get;
            protected set;
        }
		
        public override string ToString()
        {
            return string.Format("[AzureApiResult: Error={0}, Result={1}, RawResult={2}, CallbackId={3}]", Error, Data, RawResult, CallbackId);
        }

        /// <summary>
        /// Sets the properties before logging, because the log text comes from ToString, which
        /// reads them.
        /// </summary>
        protected void Init(string result, string error, string callbackId)
        {
            RawResult = result;
            Error = error;
            CallbackId = callbackId;
            DebugController.Log("Created " + this);
        }
		
        private static object getDataValue(IDictionary<string, object> result)
        {
            if (result == null)
            {
                return null;
            }

            object data = null;
            // A missing key and an explicit null both give null.
            if (result.TryGetValue(_DATA_KEY, out data))
            {
                return data;
            }

            return null;
        }

        private static string getErrorValue(IDictionary<string, object> result)
        {
            if (result == null)
            {
                return null;
            }

            object error;
            // A present value is cast to string; a non-string value throws InvalidCastException.
            return result.TryGetValue(_ERROR_KEY, out error) ? (string)error : null;
        }
		
        private static string getCallbackId(IDictionary<string, object> result)
        {
            if (result == null)
            {
                return null;
            }

            object error;
            // Same rule as Error: missing gives null, and a non-string value fails the cast.
            return result.TryGetValue(_CALLBACK_ID_KEY, out error) ? (string)error : null;
        }
    }
}
