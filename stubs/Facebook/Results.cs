// Stand-in for the Facebook SDK for Unity (Facebook.Unity): result, token, delegate and setting types.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }
    public enum OGActionType { Send, AskFor, Turn }

    public static class FacebookSettings
    {
        public static bool Cookie, Logging, Status, Xfbml, FrictionlessRequests;
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
    }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface ILoginResult : IResult { }
    public interface IShareResult : IResult { }
    public interface IAccessTokenRefreshResult : IResult { }
    public interface IAppInviteResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IAppLinkResult : IResult { IDictionary<string, object> Extras { get; } }

    internal class Result : IGraphResult, ILoginResult, IShareResult, IAccessTokenRefreshResult, IAppInviteResult,
        IAppRequestResult, IAppLinkResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public Texture2D Texture { get; set; }
        public IDictionary<string, object> Extras { get; set; }

        public string RawResult
        {
            // Built here by serializing ResultDictionary with System.Text.Json, or the Error text
            // when there is no dictionary. In the SDK, RawResult is the response text as received.
            get { return ResultDictionary == null ? Error : System.Text.Json.JsonSerializer.Serialize(ResultDictionary); }
        }

        public override string ToString() { return RawResult; }
    }
}
