using UnityEngine;

/// <summary>
/// Puts an instance of a shared prefab (a button, for example) under this object.
/// </summary>
public class InjectPrefab : MonoBehaviour
{
    public GameObject prefab;

    private GameObject injectedInstance;

    /// <summary>
    /// Instantiated on first use, so it is there before any view reads it.
    /// </summary>
    public GameObject InjectedInstance
    {
        get
        {
            if (injectedInstance == null)
            {
                injectedInstance = Instantiate(prefab, transform, false);
            }
            return injectedInstance;
        }
    }
}
