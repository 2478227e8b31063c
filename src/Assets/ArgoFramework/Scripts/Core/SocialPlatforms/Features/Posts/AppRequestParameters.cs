/*
 * Read-only parameter set for an app request sent through a post provider; three constructors
 * cover three ways of choosing recipients, and each sets every field, leaving the unused ones
 * null.
 */
using System.Collections.Generic;

namespace Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts
{
    public struct AppRequestParameters
    {
        public readonly string Message;
        public readonly string ActionType;
        public readonly string ObjectId;
        public readonly IEnumerable<object> Filters;
        public readonly IEnumerable<string> ExcludeIds;
        public readonly int? MaxRecipients;
        public readonly string Data;
        public readonly string Title;
        public readonly IEnumerable<string> To;
        
        /// <summary>
        /// Explicit recipients in to, together with an action type and object; Filters, ExcludeIds
        /// and MaxRecipients stay null. Data and Title default to empty strings, not null.
        /// </summary>
        public AppRequestParameters(
            string message, 
            string actionType, 
            string objectId, 
            IEnumerable<string> to, 
            string data = "", 
            string title = ""
        )
        {
            Message = message;
            ActionType = actionType;
            ObjectId = objectId;
            To = to;
            
            Filters = null;
            ExcludeIds = null;
            MaxRecipients = null;

            Data = data;
            Title = title;
        }
        
        /// <summary>
        /// Recipients chosen by filters, exclusions and a cap, with an action type and object; To
        /// stays null. A call with only message, actionType and objectId resolves here, because the
        /// first constructor requires to.
        /// </summary>
        public AppRequestParameters(
            string message, 
            string actionType, 
            string objectId,
            IEnumerable<object> filters = null, 
            IEnumerable<string> excludeIds = null, 
            int? maxRecipients = null, 
            string data = "", 
            string title = ""
        )
        {
            Message = message;
            ActionType = actionType;
            ObjectId = objectId;
            Filters = filters;
            ExcludeIds = excludeIds;
            MaxRecipients = maxRecipients;
            Data = data;
            Title = title;
            
            To = null;
        }
        
        /// <summary>
        /// Without an action type or object, both of which stay null; recipients may come from to,
        /// from filters, or from both.
        /// </summary>
        public AppRequestParameters(
            string message, 
            IEnumerable<string> to = null, 
            IEnumerable<object> filters = null, 
            IEnumerable<string> excludeIds = null, 
            int? maxRecipients = null, 
            string data = "", 
            string title = ""
        )
        {
            Message = message;
            ActionType = null;
            ObjectId = null;
            To = to;
            Filters = filters;
            ExcludeIds = excludeIds;
            MaxRecipients = maxRecipients;
            Data = data;
            Title = title;
        }
    }
}
