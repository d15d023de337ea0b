/*
 * ExclusiveAdd keeps several values under one key. The first value is stored as is, and a second
 * turns the entry into a List<object> holding both. Further values are appended to that list.
 */
using System.Collections.Generic;

namespace Toggling
{
    public static class Extensions
    {
        internal static void ExclusiveAdd(this Dictionary<string, object> dictionary, string key, object value)
        {
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, value);
            }
            else
            {
                // Exact type check, so a first value that is itself a List<object> has later
                // values appended into it.
                if (dictionary[key].GetType() == typeof(List<object>))
                {
                    ((List<object>)dictionary[key]).Add(value);
                }
                else
                {
                    var oldValue = dictionary[key];
                    dictionary[key] = new List<object>(new[] { oldValue, value });
                }
            }
        }
    }
}
