/*
 * Stand-in for the Facebook SDK's results: what a callback receives. RawResult is the JSON text of
 * the answer and ResultDictionary its parsed form; Error is set when the call failed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        string RawResult { get; }

        IDictionary<string, object> ResultDictionary { get; }

        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public interface IAppLinkResult : IResult
    {
        string Url { get; }
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IAppInviteResult : IResult
    {
    }

    /// <summary>A login answer; its ResultDictionary holds the access token under AccessTokenKey.</summary>
    public class LoginResult : ILoginResult
    {
        public const string AccessTokenKey = "access_token";

        internal LoginResult(string error, string rawResult, bool cancelled)
        {
            Error = error;
            RawResult = rawResult;
            ResultDictionary = MiniJSON.Json.Deserialize(rawResult) as Dictionary<string, object>;
            Cancelled = cancelled;
        }

        public string Error { get; }

        public string RawResult { get; }

        public IDictionary<string, object> ResultDictionary { get; }

        public bool Cancelled { get; }
    }

    /// <summary>Every other answer: graph queries, the app link, app requests, invites.</summary>
    internal class CallResult : IGraphResult, IAppLinkResult, IAppRequestResult, IAppInviteResult
    {
        internal CallResult(string error, string rawResult)
        {
            Error = error;
            RawResult = rawResult;
            ResultDictionary = MiniJSON.Json.Deserialize(rawResult) as Dictionary<string, object>;
        }

        public string Error { get; }

        public string RawResult { get; }

        public IDictionary<string, object> ResultDictionary { get; }

        public bool Cancelled
        {
            get { return false; }
        }

        public Texture2D Texture { get; internal set; }

        public string Url { get; internal set; }
    }
}
