using UnityEngine;

/// <summary>
/// Finds the scene's T, or creates one on a new GameObject, and caches it.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : Component
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
