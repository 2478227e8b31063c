// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB): nobody logs in unless a test sets an account; the
// Graph answers from the users, friends and app requests a test set, and keeps what is posted.
using System;
using System.Collections.Generic;
using System.Linq;
using SdkStandIns;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        static string account;
        static int lastId;

        /// <summary>Test hooks: users the Graph knows (id → name), the account's friends, pictures, incoming app
        /// requests (Graph dictionaries with "id"), the deferred app link, and everything posted (kind → text, url or form).</summary>
        public static readonly Dictionary<string, string> Users = new Dictionary<string, string>();
        public static readonly List<string> Friends = new List<string>();
        public static readonly Dictionary<string, Texture2D> Pictures = new Dictionary<string, Texture2D>();
        public static readonly List<Dictionary<string, object>> AppRequests = new List<Dictionary<string, object>>();
        public static readonly List<KeyValuePair<string, object>> Posted = new List<KeyValuePair<string, object>>();
        public static string DeferredAppLink;

        /// <summary>Test hook: the person who accepts the login dialogs (null: nobody, dialogs are cancelled).</summary>
        public static void SetAccount(string userId, string name, params string[] friendIds)
        {
            account = userId;
            if (userId != null) Users[userId] = name;
            Friends.Clear();
            Friends.AddRange(friendIds);
        }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(string appId, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests,
            InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            // Only onInitComplete is used. The app id and flags are ignored, and onHideUnity is
            // never called, unlike the SDK, which calls it when its dialogs hide or show the game.
            Later.Run(() => onInitComplete?.Invoke());
        }

        /// <summary>
        /// This does nothing here. The SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            logIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            logIn(permissions, callback);
        }

        static void logIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (account == null)
            {
                answer(callback, new Result { Cancelled = true });
                return;
            }
            var old = AccessToken.CurrentAccessToken;
            // Every requested permission is granted with no dialog. In the SDK the person may
            // decline some, and the token comes from Facebook.
            AccessToken.CurrentAccessToken = new AccessToken
            {
                TokenString = "token-" + account, UserId = account,
                Permissions = (old != null && old.UserId == account ? old.Permissions : new string[0]).Union(permissions).ToList()
            };
            answer(callback, ok("user_id", account, "access_token", AccessToken.CurrentAccessToken.TokenString));
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL,
            FacebookDelegate<IShareResult> callback)
        {
            // Only contentURL is kept. The title, description and photo are ignored, and no share
            // dialog appears as it does in the SDK.
            post("ShareLink", contentURL, callback);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback,
            Dictionary<string, string> formData)
        {
            string message = null;
            // Only the form's message field is passed on. The SDK sends every form field.
            formData?.TryGetValue("message", out message);
            graph(query, method, callback, message);
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            graph(query, method, callback, formData);
        }

        static void graph(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, object posted)
        {
            if (!IsLoggedIn)
            {
                answer(callback, new Result { Error = "An active access token must be used to query information about the current user." });
                return;
            }
            var parts = query.Split('?');
            var path = parts[0].Trim('/');
            var args = parts.Length < 2 ? new Dictionary<string, string>() : parts[1].Split('&').Select(a => a.Split('='))
                .ToDictionary(a => a[0], a => a.Length > 1 ? Uri.UnescapeDataString(a[1]) : "");
            var segments = path.Split('/');
            var id = segments[0] == "me" ? account : segments[0];
            var result = new Result();
            if (method == HttpMethod.DELETE)
            {
                AppRequests.RemoveAll(r => Equals(r["id"], path));
                result.ResultDictionary = ok("success", true).ResultDictionary;
            }
            else if (method == HttpMethod.POST)
            {
                Posted.Add(new KeyValuePair<string, object>(path, posted));
                result.ResultDictionary = ok("id", account + "_" + ++lastId).ResultDictionary;
            }
            else if (path.Length == 0 && args.ContainsKey("ids"))
            {
                result.ResultDictionary = args["ids"].Split(',').Where(Users.ContainsKey).Distinct()
                    .ToDictionary(u => u, u => (object)user(u));
            }
            else if (segments.Length == 2 && segments[1] == "picture")
            {
                Texture2D texture;
                Pictures.TryGetValue(id ?? "", out texture);
                result.Texture = texture;
                result.ResultDictionary = new Dictionary<string, object>();
            }
            else if (segments.Length == 2 && segments[1] == "friends")
            {
                result.ResultDictionary = ok("data", id == account ? Friends.Where(Users.ContainsKey).Select(f => (object)user(f)).ToList() : new List<object>()).ResultDictionary;
            }
            else if (segments.Length == 2 && segments[1] == "apprequests" && id == account)
            {
                result.ResultDictionary = ok("data", AppRequests.Cast<object>().ToList()).ResultDictionary;
            }
            else if (segments.Length == 1 && Users.ContainsKey(id))
            {
                result.ResultDictionary = user(id);
            }
            else
            {
                result.Error = "Unsupported get request: " + query;
            }
            answer(callback, result);
        }

        static Dictionary<string, object> user(string id)
        {
            return new Dictionary<string, object> { { "id", id }, { "name", Users[id] } };
        }

        static Result ok(params object[] pairs)
        {
            var dic = new Dictionary<string, object>();
            for (int i = 0; i < pairs.Length; i += 2) dic[(string)pairs[i]] = pairs[i + 1];
            return new Result { ResultDictionary = dic };
        }

        static void post<T>(string kind, object value, FacebookDelegate<T> callback) where T : IResult
        {
            if (account == null)
            {
                answer(callback, new Result { Cancelled = true });
                return;
            }
            Posted.Add(new KeyValuePair<string, object>(kind, value));
            answer(callback, ok("postId", account + "_" + ++lastId));
        }

        static void answer<T>(FacebookDelegate<T> callback, Result result) where T : IResult
        {
            if (callback != null) Later.Run(() => callback((T)(object)result));
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
            {
                // The same token comes back unchanged. The SDK asks Facebook for a new one.
                answer(callback, IsLoggedIn ? ok("access_token", AccessToken.CurrentAccessToken.TokenString) : new Result { Error = "No current access token" });
            }

            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                post("AppInvite", appLinkUrl, callback);
            }

            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback)
            {
                answer(callback, new Result
                {
                    ResultDictionary = new Dictionary<string, object>(),
                    Extras = DeferredAppLink == null ? null : new Dictionary<string, object> { { "target_url", DeferredAppLink } }
                });
            }

            public static void SharePhoto(Texture2D texture, string caption, FacebookDelegate<IShareResult> callback)
            {
                // The texture is ignored and only the caption is recorded. The SDK uploads the
                // photo.
                post("SharePhoto", caption, callback);
            }
        }

        public static class FacebookImpl
        {
            public static void AppRequest(string message, OGActionType? actionType, string objectId, IEnumerable<string> to,
                IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title,
                FacebookDelegate<IAppRequestResult> callback)
            {
                if (!IsLoggedIn)
                {
                    answer(callback, new Result { Error = "Not logged in" });
                    return;
                }
                // No request dialog appears, and of the arguments only message and to are used.
                // With to null every friend becomes a recipient, while the SDK lets the person
                // choose.
                var recipients = (to ?? Friends).Cast<object>().ToList();
                Posted.Add(new KeyValuePair<string, object>("AppRequest", message));
                answer(callback, ok("request", (++lastId).ToString(), "to", recipients));
            }
        }
    }
}
