using UnityEngine;

public class EffectsManager : MonoBehaviour
{
    public static EffectsManager GetInstance() { return null; }
    public void AnimateBarrelExplosion(Vector3 position) { }
}
