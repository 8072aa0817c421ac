using UnityEngine;

public class SingeltonBase<T> : MonoBehaviour where T : Component
{
    public static T Instance { get { return null; } }
}
