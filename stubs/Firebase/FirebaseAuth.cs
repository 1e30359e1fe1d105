/*
 * Stand-in for the Firebase Auth SDK: sign-in with a Facebook credential. Offline the task fails;
 * online the user is the Facebook user of the settings file (facebook.id, facebook.name,
 * facebook.picture). The tasks come back completed.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Auth
{
    public class FirebaseAuth
    {
        static readonly FirebaseAuth defaultInstance = new FirebaseAuth();
        static FirebaseUser currentUser;

        public static FirebaseAuth DefaultInstance
        {
            get { return defaultInstance; }
        }

        /// <summary>The signed-in user, null before sign-in.</summary>
        public FirebaseUser CurrentUser
        {
            get { return currentUser; }
        }

        internal static void ResetStub()
        {
            currentUser = null;
        }

        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return Task.FromException<FirebaseUser>(new Exception("A network error occurred: network unreachable"));
            }
            string id = Engine.Setting("facebook.id");
            if (id == null)
            {
                return Task.FromException<FirebaseUser>(new Exception("The credential is invalid: no Facebook user in the settings"));
            }
            string picture = Engine.Setting("facebook.picture");
            currentUser = new FirebaseUser(id, Engine.Setting("facebook.name"), picture == null ? null : new Uri(picture));
            return Task.FromResult(currentUser);
        }
    }

    public class FirebaseUser
    {
        internal FirebaseUser(string userId, string displayName, Uri photoUrl)
        {
            UserId = userId;
            DisplayName = displayName;
            PhotoUrl = photoUrl;
        }

        public string UserId { get; }

        public string DisplayName { get; }

        public Uri PhotoUrl { get; }
    }

    public class Credential
    {
        internal Credential()
        {
        }
    }

    public static class FacebookAuthProvider
    {
        /// <summary>
        /// The access token is dropped: the credential carries nothing, so sign-in does not depend
        /// on the token, whereas the real provider wraps it for the server to check.
        /// </summary>
        public static Credential GetCredential(string accessToken)
        {
            return new Credential();
        }
    }
}
