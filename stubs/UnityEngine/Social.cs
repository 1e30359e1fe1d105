/*
 * Stand-in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): the active
 * platform and its local user. Until a platform is activated (PlayGamesPlatform.Activate), the
 * active one is a plain local platform whose user is never signed in.
 */
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowAchievementsUI();
    }

    /// <summary>The platform in use before any other is activated: no accounts, nothing to show.</summary>
    internal class LocalPlatform : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ShowAchievementsUI()
        {
        }

        class LocalUser : ILocalUser
        {
            public string id
            {
                get { return null; }
            }

            public string userName
            {
                get { return null; }
            }

            public Texture2D image
            {
                get { return null; }
            }

            public bool authenticated
            {
                get { return false; }
            }

            public void Authenticate(Action<bool> callback)
            {
                Engine.Post(() => callback?.Invoke(false));
            }
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static ISocialPlatform active = new LocalPlatform();

        public static ISocialPlatform Active
        {
            get { return active; }
            set { active = value ?? new LocalPlatform(); }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ShowAchievementsUI()
        {
            Active.ShowAchievementsUI();
        }

        internal static void ResetStub()
        {
            active = new LocalPlatform();
        }
    }
}
