/*
 * Stand-in for the Firebase realtime database SDK: a copy of the value at a place in the tree, read
 * by GetValueAsync. Value is null, a Dictionary<string, object> (nested), long, double, string or bool.
 */
using System;
using System.Collections.Generic;

namespace Firebase.Database
{
    public class DataSnapshot
    {
        internal DataSnapshot(object value)
        {
            Value = value;
        }

        public object Value { get; }

        /// <summary>A snapshot of each child, in key order; none for a leaf.</summary>
        public IEnumerable<DataSnapshot> Children
        {
            get
            {
                List<DataSnapshot> children = new List<DataSnapshot>();
                Dictionary<string, object> dict = Value as Dictionary<string, object>;
                if (dict != null)
                {
                    List<string> keys = new List<string>(dict.Keys);
                    keys.Sort(StringComparer.Ordinal);
                    foreach (string key in keys)
                    {
                        children.Add(new DataSnapshot(dict[key]));
                    }
                }
                return children;
            }
        }
    }
}
