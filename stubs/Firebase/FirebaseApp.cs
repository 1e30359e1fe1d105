/*
 * Stand-in for the Firebase core SDK: the default app, and the editor extension that sets the
 * database address (ignored: the database stand-in is a local file).
 */
namespace Firebase
{
    public class FirebaseApp
    {
        static FirebaseApp defaultInstance;

        public static FirebaseApp DefaultInstance
        {
            get { return defaultInstance ?? (defaultInstance = new FirebaseApp()); }
        }

        internal static void ResetStub()
        {
            defaultInstance = null;
        }
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string databaseUrl)
        {
        }
    }
}
