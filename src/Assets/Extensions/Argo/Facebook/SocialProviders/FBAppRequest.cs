/*
 * Turns a parsed JSON response holding a "data" array into a list of immutable app request
 * records, one per array element, filling each field from its key or from a default when the key
 * is absent.
 */
namespace Assets.Extensions.Argo.Facebook.SocialProviders
{
    using System;
    using System.Collections.Generic;

    public struct FBAppRequest
    {
        public readonly string ID;
        public readonly DateTime CreatedTime;
        public readonly string FromUserID;
        public readonly string Message;
        public readonly Dictionary<string, object> Object;
        public readonly string ActionType;
        public readonly object Data;

        public FBAppRequest(string id, DateTime createdTime, string fromUserID, string message, Dictionary<string, object> o, string actionType, object data)
        {
            this.ID = id;
            this.Message = message;
            this.CreatedTime = createdTime;
            this.FromUserID = fromUserID;
            this.Object = o;
            this.ActionType = actionType;
            this.Data = data;
        }

        /// <summary>
        /// Returns an empty list when "data" is missing. Otherwise "data" must be a
        /// List&lt;object&gt; whose items are Dictionary&lt;string, object&gt;, or the casts throw
        /// InvalidCastException.
        /// </summary>
        public static List<FBAppRequest> Parse(IDictionary<string, object> dic)
        {
            List<FBAppRequest> all = new List<FBAppRequest>();
            if (!dic.ContainsKey("data"))
                return all;

            foreach (Dictionary<string, object> d in (List<object>)dic["data"])
            {
                // Missing keys give null, except message, which gives an empty string, and
                // created_time, which gives DateTime.MinValue. A "from" object without "id" throws
                // KeyNotFoundException. For example, {"id":"1","from":{"id":"42"}} yields ID "1",
                // FromUserID "42" and Message "".
                all.Add(
                    new FBAppRequest(
                        !d.ContainsKey("id") ? null : (string)d["id"],
                        !d.ContainsKey("created_time") ? DateTime.MinValue : DateTime.Parse(d["created_time"].ToString()),
                        !d.ContainsKey("from") ? null : ((Dictionary<string, object>)d["from"])["id"].ToString(),
                        !d.ContainsKey("message") ? string.Empty : d["message"].ToString(),
                        !d.ContainsKey("object") ? null : (Dictionary<string, object>)d["object"],
                        !d.ContainsKey("action_type") ? null : d["action_type"].ToString(),
                        !d.ContainsKey("data") ? null : d["data"]
                    )
                );
            }

            return all;
        }
    }
}
