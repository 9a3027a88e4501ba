using UnityEngine;

/// <summary>
/// A behaviour placed once in a scene. get finds the live instance, again after it was
/// destroyed, and is null where there is none.
/// </summary>
public class BetterSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T get
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
