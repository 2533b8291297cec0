/*
 * Nests a second dictionary under each first key; reading the indexer with a missing first key
 * adds and returns an empty inner dictionary.
 */
using System.Collections.Generic;

//包含多两个key的字典
public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
{
    public new Dictionary<T2, T3> this[T1 key]
    {
        get
        {
            if (!ContainsKey(key)) { Add(key, new Dictionary<T2, T3>()); }
            Dictionary<T2, T3> d; TryGetValue(key, out d); return d;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2)
    {
        Dictionary<T2, T3> d; TryGetValue(key1, out d);
        // A missing first key answers false and adds nothing.
        if (d == null) { return false; }
        return d.ContainsKey(key2);
    }
}
