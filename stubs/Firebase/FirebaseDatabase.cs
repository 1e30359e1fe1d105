/*
 * Stand-in for the Firebase realtime database SDK: the database itself. The whole tree is kept in
 * memory as nested Dictionary<string, object> (leaves long, double, string, bool) and in one file,
 * firebase-database.json under Application.persistentDataPath: read on first use, written after
 * every change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        static readonly FirebaseDatabase defaultInstance = new FirebaseDatabase();
        static Dictionary<string, object> tree;
        static string file;

        public static FirebaseDatabase DefaultInstance
        {
            get { return defaultInstance; }
        }

        public DatabaseReference RootReference
        {
            get { return new DatabaseReference(new string[0]); }
        }

        internal static void ResetStub()
        {
            tree = null;
            file = null;
        }

        /// <summary>
        /// Unlike the SDK, which holds data on a Firebase server and syncs it over the network,
        /// this stub keeps the whole tree in process, loaded once from a local JSON file; a missing
        /// file or a top level that isn't an object starts an empty tree.
        /// </summary>
        static Dictionary<string, object> Tree
        {
            get
            {
                if (tree == null)
                {
                    file = Path.Combine(UnityEngine.Application.persistentDataPath, "firebase-database.json");
                    object loaded = File.Exists(file) ? ParseJson(File.ReadAllText(file)) : null;
                    tree = loaded as Dictionary<string, object> ?? new Dictionary<string, object>();
                }
                return tree;
            }
        }

        /// <summary>A deep copy of the value at the path, null when there is none.</summary>
        internal static object Read(string[] path)
        {
            object node = Tree;
            foreach (string key in path)
            {
                Dictionary<string, object> dict = node as Dictionary<string, object>;
                if (dict == null || !dict.TryGetValue(key, out node))
                {
                    return null;
                }
            }
            return Copy(node);
        }

        /// <summary>Replaces the value at the path (null removes it); empty parents disappear.</summary>
        internal static void Write(string[] path, object value)
        {
            value = Normalize(value);
            Dictionary<string, object> node = Tree;
            if (path.Length == 0)
            {
                tree = value as Dictionary<string, object> ?? new Dictionary<string, object>();
                return;
            }
            List<Dictionary<string, object>> parents = new List<Dictionary<string, object>>();
            for (int i = 0; i < path.Length - 1; i++)
            {
                parents.Add(node);
                object next;
                if (!node.TryGetValue(path[i], out next) || !(next is Dictionary<string, object>))
                {
                    next = new Dictionary<string, object>();
                    node[path[i]] = next;
                }
                node = (Dictionary<string, object>)next;
            }
            parents.Add(node);
            if (value == null)
            {
                node.Remove(path[path.Length - 1]);
            }
            else
            {
                node[path[path.Length - 1]] = value;
            }
            for (int i = parents.Count - 1; i > 0; i--)
            {
                if (parents[i].Count == 0)
                {
                    parents[i - 1].Remove(path[i - 1]);
                }
            }
        }

        /// <summary>
        /// The SDK has no such step; here the whole tree is serialized and the local file is
        /// rewritten in one piece, with its folder created first.
        /// </summary>
        internal static void Save()
        {
            string json = JsonSerializer.Serialize(Tree);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, json);
        }

        /// <summary>JSON text to the tree's values; arrays become dictionaries keyed "0", "1"...</summary>
        internal static object ParseJson(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Normalize(Facebook.MiniJSON.Json.FromElement(document.RootElement));
            }
        }

        /// <summary>A value from the scripts to the tree's kinds: whole numbers long, others double.</summary>
        static object Normalize(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case string text:
                    return text;
                case bool flag:
                    return flag;
                case int or long or short or byte or sbyte or uint or ushort:
                    return Convert.ToInt64(value);
                case float or double or decimal:
                    double number = value is float single
                        ? double.Parse(single.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)
                        : Convert.ToDouble(value);
                    return number == Math.Floor(number) && Math.Abs(number) < 9e15 ? (object)(long)number : number;
                case IDictionary map:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (DictionaryEntry entry in map)
                    {
                        object child = Normalize(entry.Value);
                        if (child != null)
                        {
                            dict[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = child;
                        }
                    }
                    return dict.Count > 0 ? dict : null;
                case IList list:
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    for (int i = 0; i < list.Count; i++)
                    {
                        object child = Normalize(list[i]);
                        if (child != null)
                        {
                            items[i.ToString(CultureInfo.InvariantCulture)] = child;
                        }
                    }
                    return items.Count > 0 ? items : null;
                default:
                    throw new ArgumentException("The database cannot store a " + value.GetType().Name);
            }
        }

        static object Copy(object value)
        {
            Dictionary<string, object> dict = value as Dictionary<string, object>;
            if (dict == null)
            {
                return value;
            }
            Dictionary<string, object> copy = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> pair in dict)
            {
                copy[pair.Key] = Copy(pair.Value);
            }
            return copy;
        }
    }
}
