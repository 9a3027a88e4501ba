using System.Collections.Generic;

/// <summary>
/// One-to-one map that finds a value by its key and a key by its value.
/// </summary>
public class BiDirectionalDictionary<K, V>
{
    private readonly Dictionary<K, V> values = new Dictionary<K, V>();
    private readonly Dictionary<V, K> keys = new Dictionary<V, K>();

    public void Add(K key, V value)
    {
        values.Add(key, value);
        keys.Add(value, key);
    }

    public V GetValue(K key)
    {
        return values[key];
    }

    public K GetKey(V value)
    {
        return keys[value];
    }

    public bool IsEmpty()
    {
        return values.Count == 0;
    }
}
