/*
 * Caches the first EffectsManager found in the scene and spawns barrel explosions, unrotated, at a
 * given point.
 */
using UnityEngine;

public class EffectsManager : MonoBehaviour
{
    public static EffectsManager INSTANCE;
    public GameObject barrelExplosion;

    public static EffectsManager GetInstance()
    {
        if (!INSTANCE)
            INSTANCE = FindObjectOfType<EffectsManager>();
        return INSTANCE;
    }

    public void AnimateBarrelExplosion(Vector3 position)
    {
        Instantiate(barrelExplosion, position, Quaternion.Euler(0f, 0f, 0f));
    }
}
