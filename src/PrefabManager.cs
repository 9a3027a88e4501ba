using UnityEngine;

/// <summary>
/// Instantiates the prefab named by a component type's [Prefab] attribute.
/// </summary>
public class PrefabManager : Singleton<PrefabManager>
{
    public T CreatePrefab<T>() where T : Component
    {
        PrefabAttribute prefab = (PrefabAttribute)System.Attribute.GetCustomAttribute(typeof(T), typeof(PrefabAttribute));
        GameObject instance = Object.Instantiate(Resources.Load<GameObject>(prefab.path));
        return instance.GetComponent<T>();
    }
}
