/*
 * Stand-in for the Firebase realtime database SDK: a reference to a place in the tree. It keeps only
 * its path and asks FirebaseDatabase for the tree on every call, so a reference kept in a static
 * field still works after the engine is reset. Writes apply at once and their tasks come back
 * completed; a read answers on the next frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class DatabaseReference
    {
        static long lastPush;
        readonly string[] path;

        internal DatabaseReference(string[] path)
        {
            this.path = path;
        }

        /// <summary>The last part of the path; null for the root.</summary>
        public string Key
        {
            get { return path.Length == 0 ? null : path[path.Length - 1]; }
        }

        internal static void ResetStub()
        {
            lastPush = 0;
        }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(Join(path, pathString));
        }

        /// <summary>A new child with a unique key; later keys sort after earlier ones.</summary>
        public DatabaseReference Push()
        {
            lastPush = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000, lastPush + 1);
            const string digits = "0123456789abcdefghijklmnopqrstuvwxyz";
            char[] key = new char[12];
            long rest = lastPush;
            for (int i = key.Length - 1; i >= 0; i--)
            {
                key[i] = digits[(int)(rest % 36)];
                rest /= 36;
            }
            return Child("-" + new string(key));
        }

        public Task SetRawJsonValueAsync(string json)
        {
            FirebaseDatabase.Write(path, FirebaseDatabase.ParseJson(json));
            FirebaseDatabase.Save();
            return Task.CompletedTask;
        }

        /// <summary>Each key (a child name or a path such as "/scores/KEY") is set to its value, in order.</summary>
        public Task UpdateChildrenAsync(IDictionary<string, object> update)
        {
            foreach (KeyValuePair<string, object> pair in update)
            {
                FirebaseDatabase.Write(Join(path, pair.Key), pair.Value);
            }
            FirebaseDatabase.Save();
            return Task.CompletedTask;
        }

        /// <summary>Answers on the next frame with the tree as it is then, local writes made meanwhile included.</summary>
        public Task<DataSnapshot> GetValueAsync()
        {
            TaskCompletionSource<DataSnapshot> answer = new TaskCompletionSource<DataSnapshot>();
            UnityEngine.Engine.Post(() => answer.SetResult(new DataSnapshot(FirebaseDatabase.Read(path))));
            return answer.Task;
        }

        static string[] Join(string[] start, string more)
        {
            List<string> parts = new List<string>(start);
            foreach (string part in more.Split('/'))
            {
                if (part.Length > 0)
                {
                    parts.Add(part);
                }
            }
            return parts.ToArray();
        }
    }
}
