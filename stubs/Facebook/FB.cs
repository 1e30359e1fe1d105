/*
 * Stand-in for the Facebook SDK for Unity: init, login, graph queries, the app link, app requests and
 * invites. The user, the friends and the app link come from the settings file (facebook.id,
 * facebook.first_name, facebook.name..., facebook.friends, facebook.appLink). Every callback comes on
 * a later frame; offline, login and every call that needs the network answer with an Error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<in T>(T result) where T : IResult;

    /// <summary>
    /// Only GET exists here; the SDK's enum also has POST and DELETE.
    /// </summary>
    public enum HttpMethod
    {
        GET
    }

    public static class FB
    {
        const string NetworkError = "network unreachable";
        static int requests;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        internal static void ResetStub()
        {
            IsInitialized = false;
            IsLoggedIn = false;
            requests = 0;
        }

        static bool Offline
        {
            get { return Application.internetReachability == NetworkReachability.NotReachable; }
        }

        /// <summary>
        /// Init here always succeeds and never calls onHideUnity, which the real SDK calls when one
        /// of its dialogs hides or shows the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            Engine.Post(() =>
            {
                IsInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        /// <summary>Logs in the settings' user (facebook.id); without one the login is cancelled.</summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // The permissions are ignored and no login dialog appears; the user comes from the
            // settings, whereas the real SDK asks the person to log in and grant them.
            string id = Engine.Setting("facebook.id");
            LoginResult result;
            if (Offline)
            {
                result = new LoginResult(NetworkError, null, false);
            }
            else if (id == null)
            {
                result = new LoginResult(null, "{\"cancelled\":true}", true);
            }
            else
            {
                JsonObject raw = new JsonObject();
                raw[LoginResult.AccessTokenKey] = "token-" + id;
                raw["user_id"] = id;
                result = new LoginResult(null, raw.ToJsonString(), false);
            }
            Engine.Post(() =>
            {
                if (result.Error == null && !result.Cancelled)
                {
                    IsLoggedIn = true;
                }
                callback?.Invoke(result);
            });
        }

        /// <summary>Answers, once logged in, "/me?fields=...", "/me/friends" and "/{id}/picture" from the settings.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            // The method argument is ignored, and only the query forms handled in Graph get an
            // answer; the real SDK sends the query to the Graph API.
            CallResult result = Graph(query);
            Engine.Post(() => callback?.Invoke(result));
        }

        /// <summary>The link the app was opened with: facebook.appLink, empty when there is none.</summary>
        public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback)
        {
            JsonObject raw = new JsonObject();
            raw["url"] = Engine.Setting("facebook.appLink") ?? "";
            CallResult result = new CallResult(null, raw.ToJsonString());
            result.Url = (string)raw["url"];
            Engine.Post(() => callback?.Invoke(result));
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            CallResult result;
            if (Offline)
            {
                result = new CallResult(NetworkError, null);
            }
            else
            {
                // excludeIds, maxRecipients and data are dropped, and filters only shape the log
                // line; no dialog opens, and the request id is a running count.
                string recipients = to != null ? string.Join(", ", to) : filters != null ? string.Join(", ", filters) : "anyone";
                Engine.Log("Facebook app request sent: " + (title != null ? title + ": " : "") + "\"" + message + "\" to " + recipients);
                requests++;
                result = new CallResult(null, "{\"request\":\"" + requests.ToString(CultureInfo.InvariantCulture) + "\"}");
            }
            Engine.Post(() => callback?.Invoke(result));
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
            {
                CallResult result;
                if (Offline)
                {
                    result = new CallResult(NetworkError, null);
                }
                else
                {
                    // No invite dialog opens; the invite is only logged and reported as completed.
                    Engine.Log("Facebook app invite sent: " + appLinkUrl + " (preview " + previewImageUrl + ")");
                    result = new CallResult(null, "{\"didComplete\":true}");
                }
                Engine.Post(() => callback?.Invoke(result));
            }
        }

        static CallResult Graph(string query)
        {
            if (Offline)
            {
                return new CallResult(NetworkError, null);
            }
            if (!IsLoggedIn)
            {
                return new CallResult("not logged in", null);
            }
            int mark = query.IndexOf('?');
            string path = (mark < 0 ? query : query.Substring(0, mark)).Trim('/');
            Dictionary<string, string> args = new Dictionary<string, string>();
            foreach (string pair in (mark < 0 ? "" : query.Substring(mark + 1)).Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                {
                    args[pair.Substring(0, equals)] = pair.Substring(equals + 1);
                }
            }
            string[] parts = path.Split('/');
            if (parts.Length == 2 && parts[1] == "picture")
            {
                CallResult picture = new CallResult(null, "{}");
                // The picture is a blank texture of the requested size, 50 when width or height is
                // missing, not a number or below 1, not the user's image as in the real SDK.
                picture.Texture = new Texture2D(Size(args, "width"), Size(args, "height"));
                return picture;
            }
            if (path == "me/friends")
            {
                JsonObject friends = new JsonObject();
                friends["data"] = JsonNode.Parse(Engine.Setting("facebook.friends") ?? "[]");
                return new CallResult(null, friends.ToJsonString());
            }
            if (path == "me")
            {
                JsonObject answer = new JsonObject();
                string fields;
                foreach (string field in (args.TryGetValue("fields", out fields) ? fields : "id,name").Split(','))
                {
                    string value = Engine.Setting("facebook." + field);
                    if (value != null)
                    {
                        answer[field] = value;
                    }
                }
                return new CallResult(null, answer.ToJsonString());
            }
            return new CallResult("unsupported graph query: " + query, null);
        }

        static int Size(Dictionary<string, string> args, string name)
        {
            string text;
            int size;
            return args.TryGetValue(name, out text) && int.TryParse(text, out size) && size > 0 ? size : 50;
        }
    }
}
