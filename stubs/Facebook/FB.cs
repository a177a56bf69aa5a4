// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in and Graph calls answered from the account in FB.Account, which a test sets; none by default.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IAppInviteResult : IResult { }

    public class AccessToken
    {
        internal AccessToken(string userId) { UserId = userId; }
        public string UserId { get; private set; }
    }

    /// <summary>A user of the stand-in: the player's account, or one of its friends.</summary>
    public class FacebookAccount
    {
        public string id;
        public string name = "";
        public string gender = "";
        public int score;
        public Texture2D picture;
        public List<FacebookAccount> friends = new List<FacebookAccount>();
    }

    class Result : ILoginResult, IGraphResult, IAppInviteResult
    {
        public Result(string rawResult, string error = null)
        {
            RawResult = rawResult;
            Error = error;
            ResultDictionary = (MiniJSON.Json.Deserialize(rawResult) as Dictionary<string, object>) ?? new Dictionary<string, object>();
            Cancelled = ResultDictionary.ContainsKey("cancelled");
        }

        public string Error { get; private set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; private set; }
        public AccessToken AccessToken { get; set; }
        public Texture2D Texture { get; set; }

        public override string ToString() { return "Result: Error=" + Error + ", RawResult=" + RawResult; }
    }

    public static class FB
    {
        /// <summary>The account signed in on this device; null (none) unless a test sets one.</summary>
        public static FacebookAccount Account;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // The permissions are only logged. No login dialog is shown, and the grant does not
            // depend on them. Sign-in succeeds exactly when Account is set; otherwise the result
            // carries the cancelled key, so Cancelled is true.
            Debug.Log("FB: login dialog for " + string.Join(",", permissions ?? new string[0]));
            IsLoggedIn = Account != null;
            Result result = IsLoggedIn
                ? new Result(MiniJSON.Json.Serialize(new Dictionary<string, object> { { "user_id", Account.id } })) { AccessToken = new AccessToken(Account.id) }
                : new Result("{\"cancelled\":true}");
            if (callback != null) callback(result);
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
        }

        /// <summary>Answers "/me", "/app/scores", "/me/scores" (POST score) and "/{id}/picture" from Account.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Result result = Graph(query.Split('?')[0].Trim('/'), method, formData);
            if (callback != null) callback(result);
        }

        static Result Graph(string path, HttpMethod method, IDictionary<string, string> formData)
        {
            // Every answer is built from Account and its friends, with no network request. A path
            // not handled below gets an error result rather than a Graph response.
            if (!IsLoggedIn) return new Result("{}", "An active access token must be used to query information about the current user.");
            if (path == "me")
                return Json(new Dictionary<string, object> { { "id", Account.id }, { "name", Account.name }, { "gender", Account.gender } });
            if (path == "me/scores" && method == HttpMethod.POST && formData != null && formData.ContainsKey("score"))
            {
                Account.score = int.Parse(formData["score"]);
                return Json(new Dictionary<string, object> { { "success", true } });
            }
            if (path == "app/scores")
            {
                List<FacebookAccount> players = new List<FacebookAccount>(Account.friends);
                players.Add(Account);
                players.Sort((a, b) => b.score.CompareTo(a.score));
                List<object> data = new List<object>();
                foreach (FacebookAccount p in players)
                    data.Add(new Dictionary<string, object> { { "user", new Dictionary<string, object> { { "id", p.id }, { "name", p.name } } }, { "score", p.score } });
                return Json(new Dictionary<string, object> { { "data", data } });
            }
            if (path.EndsWith("/picture"))
            {
                string id = path.Substring(0, path.Length - "/picture".Length);
                FacebookAccount user = id == Account.id ? Account : Account.friends.Find(f => f.id == id);
                if (user != null) return new Result("{}") { Texture = user.picture };
            }
            return new Result("{}", "Unsupported request: " + method + " /" + path);
        }

        static Result Json(Dictionary<string, object> answer) { return new Result(MiniJSON.Json.Serialize(answer)); }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                Debug.Log("FB: app invite dialog for " + appLinkUrl + " with image " + previewImageUrl);
                // No dialog appears here. The invite counts as completed whenever someone is
                // signed in, and as cancelled otherwise.
                Result result = IsLoggedIn ? new Result("{\"didComplete\":true}") : new Result("{\"cancelled\":true}");
                if (callback != null) callback(result);
            }
        }
    }
}
