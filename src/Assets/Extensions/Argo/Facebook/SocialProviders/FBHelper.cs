/*
 * Wraps the Facebook Unity SDK in static helpers for login, permission checks, user and friend
 * lookup, scores, invites, sharing, posting and app requests. Init must run first, because it
 * stores the settings and score manager in static fields that the later calls read. Before they
 * call the Graph API, user, friend and post requests go through ValidateAccessTokenOrLoginRead or
 * ValidateAccessTokenOrLoginWrite. Those methods compare the token's permissions with the ones
 * needed and log in again only when some are missing. SDK results are checked by ValidateResult,
 * and user lookups fill and reuse a static cache of FBSocialUser objects keyed by ID. Results come
 * back through callbacks.
 */
namespace Assets.Extensions.Argo.Facebook.SocialProviders
{
  using System;
  using global::Facebook.Unity;
  using System.Collections;
  using System.Collections.Generic;
  using SocialProviders.Features.Achievements;
  using Settings;
  using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Posts;
  using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.Features.Leaderboards;
  using Assets.ArgoFramework.Scripts.Core.SocialPlatforms.ScoreManagers;
  using global::ArgoFramework;
  using System.Linq;
  using System.Text;
  using UnityEngine;
  using Features.Leaderboards;
  using Features.Users;
  using Assets.ArgoFramework.Scripts.Core.Helpers;

  
  public class FBHelper : ILogContext
  {
    #region Private Members

    /// <summary>
    /// Shared by GetUser, GetFriends and GetUsers, keyed by the ID that Facebook returns. Entries
    /// are added or overwritten through addToCache and are never removed here.
    /// </summary>
    private static readonly Dictionary<string, FBSocialUser> _CashedUsers = new Dictionary<string, FBSocialUser>();
    
    /// <summary>
    /// Stays null until Init runs, and every later method that reads settings depends on it.
    /// </summary>
    private static IFBSocialSettings settings;
    private static IScoreManager scoreManager;
    /// <summary>
    /// Created from the share prefab on the first image post that goes through the prefab path.
    /// After that it is hidden between posts and reactivated for the next one.
    /// </summary>
    private static FacebookPostController postController;
    
    #endregion

    #region Public Members

    /// <summary>
    /// Call this once before anything else. The callback fires only after the SDK reports that init
    /// is complete.
    /// </summary>
    public static void Init(IFBSocialSettings s, Action callback, HideUnityDelegate onHideUnity)
    {
      settings = s;
      // A score manager from the settings takes precedence; otherwise a DefaultFbScoreManager is
      // built from the app ID.
      scoreManager = settings.ScoreManager ?? new DefaultFbScoreManager(s.AppID);
      
      DebugController.Log<FBHelper>(string.Format("start init Facebook ['{0}']", settings.AppID));
      FB.Init(settings.AppID, FacebookSettings.Cookie, FacebookSettings.Logging, FacebookSettings.Status, FacebookSettings.Xfbml, FacebookSettings.FrictionlessRequests, onInitComplete: () =>
      {
        // Activation is logged before the caller's callback runs, so the app is counted as
        // activated by the time callers continue.
        FB.ActivateApp();
        DebugController.Log<FBHelper>("end init Facebook");
        callback();
      }, onHideUnity: onHideUnity);
    }
    
    public static bool IsLoggedIn
    {
      get { return FB.IsLoggedIn; }
    }

    public static AccessToken CurrentAccessToken
    {
      get { return AccessToken.CurrentAccessToken; }
    }

    /// <summary>
    /// Reports which of the requested permissions the token lacks. If a token exists, it is checked
    /// directly. With no token during login, every requested permission counts as missing, which
    /// forces a login. Otherwise the token is refreshed first.
    /// </summary>
    private static void validateAccessToken(IEnumerable<string> permissions, bool isLogin, Action<IEnumerable<string>> callback)
    {
      DebugController.Log<FBHelper>(string.Format("Start validate permissions [{0}]", string.Join(", ", permissions.ToArray())));
      if (AccessToken.CurrentAccessToken != null)
      {
        callback(AccessToken.CurrentAccessToken.Permissions.notContainsPerms(permissions));
      }
      else if (isLogin)
      {
        callback(permissions);
      }
      else
      {
        DebugController.Log<FBHelper>("AccessToken.CurrentAccessToken, need refresh");
        // A failed refresh reports all requested permissions as missing. A successful one re-reads
        // the refreshed token.
        FB.Mobile.RefreshCurrentAccessToken((accessTockenResult =>
        {
          IDictionary<string, object> dic;
          if (!ValidateResult(accessTockenResult, out dic))
          {
            callback(permissions);
            return;
          }

          callback(AccessToken.CurrentAccessToken.Permissions.notContainsPerms(permissions));
        }));
      }
    }

    public static void ValidateAccessTokenOrLoginRead(IEnumerable<string> permissions, Action successCallback, Action failedCallback)
    {
      ValidateAccessTokenOrLoginRead(permissions, false, successCallback, failedCallback);
    }
    
    /// <summary>
    /// Calls successCallback at once when no permission is missing. Otherwise it logs in with
    /// settings.ReadPermissions plus the missing ones, so the login asks for the full configured
    /// set. For example, configured [public_profile] and missing [user_friends] gives a login for
    /// [public_profile, user_friends].
    /// </summary>
    public static void ValidateAccessTokenOrLoginRead(IEnumerable<string> permissions, bool isLogin, Action successCallback, Action failedCallback)
    {
      validateAccessToken(permissions, isLogin, notContains =>
      {
        // The missing set is materialised once, so the emptiness check and appendPerms do not
        // enumerate it separately.
        notContains = notContains as ICollection<string> ?? notContains.ToArray();
        if (notContains.IsEmpty())
        {
          DebugController.Log<FBHelper>("Contains permissions");
          successCallback();
        }
        else
        {
          DebugController.Log<FBHelper>("need login with new permissions");
          FB.LogInWithReadPermissions(settings.ReadPermissions.appendPerms(notContains), authResult =>
          {
            IDictionary<string, object> dic;
            if (ValidateResult(authResult, out dic))
            {
              DebugController.Log<FBHelper>("login with read permissions accepted");
              successCallback();
            }
            else
            {
              DebugController.Log<FBHelper>("login with read permissions failed");
              failedCallback();
            }
          });
        }
      });
    }

    /// <summary>
    /// Works like the read variant but asks for publish permissions on top of
    /// settings.WritePermissions. It always passes isLogin false, so with no token it tries a
    /// refresh before logging in.
    /// </summary>
    public static void ValidateAccessTokenOrLoginWrite(IEnumerable<string> permissions, Action successCallback, Action failedCallback)
    {
      validateAccessToken(permissions, false, notContains =>
      {
        notContains = notContains as ICollection<string> ?? notContains.ToArray();
        if (notContains.IsEmpty())
        {
          DebugController.Log<FBHelper>("Contains permissions");
          successCallback();
        }
        else
        {
          FB.LogInWithPublishPermissions(settings.WritePermissions.appendPerms(notContains), authResult =>
          {
            IDictionary<string, object> dic;
            if (ValidateResult(authResult, out dic))
            {
              DebugController.Log<FBHelper>("login with write permissions accepted");
              successCallback();
            }
            else
            {
              DebugController.Log<FBHelper>("login with write permissions failed");
              failedCallback();
            }
          });
        }
      });
    }
    
    #region Login & Logout
    
    public static void Login(Action<FBSocialUser> callback)
    {
      DebugController.Log<FBHelper>("Login: start");
      // isLogin is true here, so with no current token the code goes straight to the login dialog
      // instead of refreshing.
      ValidateAccessTokenOrLoginRead(settings.ReadPermissions, true, () =>
      {
        DebugController.Log<FBHelper>("Login: " + IsLoggedIn);
        if (!IsLoggedIn)
        {
          callback(null);
          return;
        }
        // "me" is resolved through the Graph API, and the result is cached under the user's real
        // ID.
        GetUser("me", callback);
      }, () => { callback(null); });
    }
    
    public static void Logout()
    {
      FB.LogOut();
    }
    
    #endregion
    
    #region Scores Helpers
    
    public static void GetScores(string leaderboardId, Action<FBSocialLeaderboard> callback)
    {
      DebugController.Log<FBHelper>("GetScores: start");
      scoreManager.GetScores(leaderboardId, ScoreTypeFilter.Friends, ScoreDateFilter.AllTime,
        (success, socialScores) =>
        {
          // A failed score fetch gives the caller null rather than an empty leaderboard.
          callback(success ? new FBSocialLeaderboard(leaderboardId, socialScores) : null);
        });
    }
    
    public static void UpdateScore(string leaderboardId, long value, SetScoreEventHandler callback)
    {
      DebugController.Log<FBHelper>("UpdateScore: start");
      scoreManager.UpdateScore(leaderboardId, value, callback);
    }
    
    #endregion
    
    #region User Helpers
    
    private static FBSocialUser addToCache(FBSocialUser user)
    {
      // Returns the same instance it stores, so callers can cache and hand back the user in one
      // expression.
      _CashedUsers[user.ID] = user;
      return user;
    }
    
    public static void GetUser(string userID, Action<FBSocialUser> callback)
    {
      DebugController.Log<FBHelper>("GetUser: start");
      // "me" always skips the cache, because entries are stored under real IDs, and it is always
      // fetched afresh.
      if (userID != "me" && _CashedUsers.ContainsKey(userID))
      {
        callback(_CashedUsers[userID]);
        return;
      }
      ValidateAccessTokenOrLoginRead(new[]{"public_profile"}, delegate
      {
        ApiRequest(string.Format("/{0}?fields=id,name", userID), HttpMethod.GET, getUserResult =>
        {
          IDictionary<string, object> map;
          if (!ValidateResult(getUserResult, out map))
          {
            callback(null);
            return;
          }
          // Only the id and name fields are requested; the third constructor argument is always
          // empty here.
          callback(addToCache(new FBSocialUser((string)map["id"], (string)map["name"], string.Empty)));
        });
      }, () => callback(null));
    }
    
    public static void LoadPicture(string userID, Action<Texture2D> callback)
    {
      // The result is not passed through ValidateResult, so the callback gets whatever Texture the
      // result carries.
      ApiRequest(string.Format("/{0}/picture{1}", userID, settings.ImageSize.GetQueryString()), HttpMethod.GET, getPictureResult => callback(getPictureResult.Texture));
    }
    
    #endregion
    
    #region Friends Helpers
    
    public static void GetFriends(string userID, Action<List<FBSocialUser>> callback)
    {
      DebugController.Log<FBHelper>("GetFriends: start");
      ValidateAccessTokenOrLoginRead(new[]{"user_friends", "public_profile"}, delegate
      {
        ApiRequest(string.Format("/{0}/friends?fields=id,name", userID), HttpMethod.GET, getUserResult =>
        {
          IDictionary<string, object> map;
          if (!ValidateResult(getUserResult, out map))
          {
            callback(null);
            return;
          }
          
          // The friends response keeps its list under "data". An empty list ends early with an
          // empty, non-null result.
          var friends = (ICollection)map["data"];
          var appFriends = new List<FBSocialUser>();
          if (friends.Count == 0)
          {
            callback(appFriends);
            return;
          }

          foreach (IDictionary item in friends)
          {
            var facebookID = (string)item["id"];
            // Friends already in the cache reuse their existing instance instead of a new
            // FBSocialUser.
            if (_CashedUsers.ContainsKey(facebookID))
            {
              appFriends.Add(_CashedUsers[facebookID]);
            }
            else
            {
              var facebookName = (string)item["name"];
              appFriends.Add(addToCache(new FBSocialUser(facebookID, facebookName, string.Empty)));
            }
          }
          callback(appFriends);
        });
      }, () => callback(new List<FBSocialUser>()));
    }
    
    #endregion
    
    #region Users Helpers
    
    /// <summary>
    /// The bool reports success. It is true when every ID came from the cache or the batch request
    /// succeeded, and on failure it is true only if the cache supplied at least one user.
    /// </summary>
    public static void GetUsers(ICollection<string> userIDs, Action<List<FBSocialUser>, bool> callback)
    {
      DebugController.Log<FBHelper>("GetUsers: start");
      var users = new List<FBSocialUser>(userIDs.Count);
      if (userIDs.Count == 0)
      {
        callback(users, true);
        return;
      }
      
      // Cached users are added first and fetched ones later, so the output order can differ from
      // userIDs.
      var notContainsUsers = new List<string>(userIDs.Count);
      foreach (var userID in userIDs)
      {
        if (_CashedUsers.ContainsKey(userID))
        {
          users.Add(_CashedUsers[userID]);
        }
        else
        {
          notContainsUsers.Add(userID);
        }
      }
      
      if (notContainsUsers.Count == 0)
      {
        callback(users, true);
        return;
      }
      
      ValidateAccessTokenOrLoginRead(new[]{"public_profile"}, delegate
      {
        // Sends one batch request for all uncached IDs, such as "/?ids=1,2&fields=id,name". Its
        // response is a dictionary keyed by each ID.
        ApiRequest(string.Format("/?ids={0}&fields=id,name", string.Join(",", notContainsUsers.ToArray())),
          HttpMethod.GET, getUserResult =>
          {
            IDictionary<string, object> map;
            if (!ValidateResult(getUserResult, out map))
            {
              callback(users, users.Count > 0);
              return;
            }
            foreach (var kvp in map)
            {
              // Entries that are not a Dictionary<string, object> are logged and skipped, and the
              // callback still reports success.
              var user = kvp.Value as Dictionary<string, object>;
              if (user == null)
              {
                DebugController.LogError(string.Format("can't parse User {0}: {{{1}}}", kvp.Key, kvp.Value));
              }
              else
              {
                users.Add(addToCache(new FBSocialUser((string) user["id"], (string) user["name"], string.Empty)));
              }
            }
            callback(users, true);
          });
      }, () => callback(users, users.Count > 0));
    }

    #endregion
    #region App Invite

    public static void AppInvite(Action<bool> callback)
    {
      DebugController.Log<FBHelper>("AppInvite: start");
      // With no invite link configured, the callback gets false at once without calling the SDK.
      if (string.IsNullOrEmpty(settings.InviteAppLinkUrl))
      {
        callback(false);
      }
      else
      {
        DebugController.Log<FBHelper>("AppInvite: show");
        // The preview image is optional; an empty URL setting is passed as null.
        FB.Mobile.AppInvite(
          new Uri(settings.InviteAppLinkUrl),
          string.IsNullOrEmpty(settings.InvitePreviewImageUrl) ? null : new Uri(settings.InvitePreviewImageUrl),
          result =>
          {
            IDictionary<string, object> dic;
            callback(ValidateResult(result, out dic));
          });
      }
    }

    #endregion

    #region Deferred App Linking

    public static void FetchDeferredAppLinkData(Action<string> callback)
    {
      // Returns the "target_url" extra as a string. It returns null if the result fails validation
      // or that extra is absent.
      FB.Mobile.FetchDeferredAppLinkData(result => callback(
        !ValidateResult(result) || result.Extras == null || !result.Extras.ContainsKey("target_url")
          ? null
          : result.Extras["target_url"].ToString()));
    }

    #endregion

    #region Share link

    public static void ShareLink(string contentUrl, string contentTitle, string contentDescription, string photoUrl, Action<bool> callback)
    {
      // Empty URL strings become null Uris, so those fields are left out rather than passed as
      // invalid URIs.
      FB.ShareLink(
        string.IsNullOrEmpty(contentUrl) ? null : new Uri(contentUrl),
        contentTitle,
        contentDescription,
        string.IsNullOrEmpty(photoUrl) ? null : new Uri(photoUrl),
        result => callback(ValidateResult(result))
      );
    }
    #endregion

    #region Post Helpers
    
    public static void Post(string text, Texture2D texture, Action<bool> callback)
    {
      // Width is capped at 1200 and the height is scaled in integer arithmetic. For example,
      // 2400x1800 gives 1200x900, and 2000x1001 gives 1200x600.
      if (texture != null && texture.width > 1200)
      {
        // Resize would drop the pixels, so a scaled copy is posted.
        var scaled = new Texture2D(1200, texture.height * 1200 / texture.width);
        // Each target pixel samples the source bilinearly at normalised coordinates (x/width,
        // y/height), so the whole image maps onto the smaller grid.
        for (var y = 0; y < scaled.height; y++)
          for (var x = 0; x < scaled.width; x++)
            scaled.SetPixel(x, y, texture.GetPixelBilinear((float)x / scaled.width, (float)y / scaled.height));
        // Apply uploads the SetPixel changes, so the scaled texture can be encoded or shared.
        scaled.Apply();
        texture = scaled;
      }
      DebugController.Log<FBHelper>("Post: start text: " + text + ", imageSize: " + (texture == null ? "null" : (texture.width*texture.height).ToString()));
      // With no share prefab configured and an image present, the native photo share dialog is
      // used without any permission check. Every other case needs publish_actions.
      if (string.IsNullOrEmpty(settings.SharePrefabPath) && texture != null)
      {
        FB.Mobile.SharePhoto(texture, text, result =>
        {
          callback(ValidateResult(result));
        });
      }
      else
      {
        ValidateAccessTokenOrLoginWrite(new[] {"publish_actions"}, delegate
        {
          if (texture == null)
          {
            // A post without an image goes to the user's feed with only the message field.
            ApiRequest("me/feed", HttpMethod.POST, result =>
            {
              callback(ValidateResult(result));
            }, new Dictionary<string, string>{{"message", text}});
          }
          else
          {
            // The prefab is loaded and instantiated only once; later posts reactivate the same
            // controller.
            if (postController == null)
            {
              var prefab = Resources.Load<GameObject>(settings.SharePrefabPath);
              var go = (GameObject) UnityEngine.Object.Instantiate(prefab);
              postController = go.GetComponent<FacebookPostController>();
            }
            else
              postController.gameObject.SetActive(true);
            
            postController.Text.value = text;
            postController.Texture = texture;
            // The callback is replaced on each post, so only the latest caller is answered. The
            // PNG and message are read back from the controller, so any edits the user makes in it
            // are what gets uploaded.
            postController.Callback = success =>
            {
              postController.gameObject.SetActive(false);
              if (!success)
              {
                callback(false);
                return;
              }

              var bytes = postController.Texture.EncodeToPNG();
              var form = new WWWForm();
              form.AddBinaryData("image", bytes, "picture.png");
              form.AddField("message", postController.Text.value);
              ApiRequest("me/photos", HttpMethod.POST, result =>
              {
                callback(ValidateResult(result));
              }, form);
            };
          }
        }, () => callback(false));
      }
    }
    
    #endregion
    
    #region AppRequest Helpers
    
    public static void SendAppRequest(AppRequestParameters appRequestParameters, Action<List<string>> callback)
    {
      // An empty ActionType is sent as no action type; otherwise it is parsed case-insensitively
      // into OGActionType. An empty ObjectId becomes null.
      FB.FacebookImpl.AppRequest(appRequestParameters.Message, string.IsNullOrEmpty(appRequestParameters.ActionType) ? (OGActionType?)null : (OGActionType)Enum.Parse(typeof(OGActionType), appRequestParameters.ActionType, true), string.IsNullOrEmpty(appRequestParameters.ObjectId) ? null : appRequestParameters.ObjectId, appRequestParameters.To, appRequestParameters.Filters, appRequestParameters.ExcludeIds, appRequestParameters.MaxRecipients, appRequestParameters.Data, appRequestParameters.Title, result =>
      {
        IDictionary<string, object> dic;
        // Builds one id per recipient in the form request_recipient. For example, request 10 to
        // [7, 8] gives 10_7 and 10_8, and a single "to" value gives one entry. A failed request
        // gives null.
        callback(ValidateResult(result, out dic) ? (dic["to"] is List<object> ? ((List<object>)dic["to"]).Select(o => string.Format("{0}_{1}", dic["request"], o)).ToList() : new List<string>{string.Format("{0}_{1}", dic["request"], dic["to"])}) : null);
      });
    }
    
    public static void LoadAppRequests(Action<List<FBAppRequest>> callback)
    {
      ApiRequest("me/apprequests?fields=id,created_time,from,message,object,action_type,data", HttpMethod.GET, result =>
      {
        IDictionary<string, object> dic;
        // The callback runs only when the result validates; on failure it is not called.
        if (ValidateResult(result, out dic))
        {
          callback(FBAppRequest.Parse(dic));
        }
      });
    }
    
    public static void RemoveAppRequests(string id)
    {
      // Sent without a callback, so the outcome is only logged by the SDK call path.
      ApiRequest(string.Format("/{0}", id), HttpMethod.DELETE);
    }
    
    #endregion
    
    #region IResult Helpers
    
    /// <summary>
    /// Returns false on any SDK error or cancellation, and then dic is null. Otherwise dic is the
    /// parsed result, which can come back non-null alongside false when it holds an "error" key.
    /// </summary>
    public static bool ValidateResult(IResult result, out IDictionary<string, object> dic)
    {
      DebugController.Log("FBRequestResult: " + result);
      DebugController.Log("FBRequestResult Raw: " + result.RawResult);
      
      if (result.Error != null)
      {
        dic = null;
        DebugController.LogError(result.Error);
        DebugController.LogError(result.RawResult);
        return false;
      }
      if (result.Cancelled)
      {
        dic = null;
        DebugController.LogWarning("fb command canceled");
        return false;
      }
      
      dic = result.ResultDictionary;
      // A missing result dictionary counts as failure, even when there was no error or
      // cancellation.
      return dic != null && !dic.ContainsKey("error");
    }
    
    public static bool ValidateResult(IResult result)
    {
      IDictionary<string, object> _;
      return ValidateResult(result, out _);
    }
    
    #endregion
    #region Api Requests
    
    /// <summary>
    /// The callback is optional so that fire-and-forget calls such as RemoveAppRequests can omit
    /// it. Each string form field is logged on its own line.
    /// </summary>
    public static void ApiRequest(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, Dictionary<string, string> formData = null)
    {
      var sb = new StringBuilder();
      sb.AppendFormat("FB.API:[{0}] {1}", method, query);
      if (formData != null)
      {
        sb.Append("\nData:");
        foreach (var kvp in formData)
          sb.AppendFormat("\n\t{0}: {1}", kvp.Key, kvp.Value);
      }
      DebugController.Log(sb.ToString());
      FB.API(query, method, callback, formData);
    }
    
    /// <summary>
    /// The WWWForm overload logs only the method and query, since its fields can hold binary image
    /// data.
    /// </summary>
    public static void ApiRequest(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
    {
      DebugController.Log<FBHelper>(string.Format("API:[{0}] {1}", method, query));
      FB.API(query, method, callback, formData);
    }
    
    #endregion

    #endregion

  }

}
