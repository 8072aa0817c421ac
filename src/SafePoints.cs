/*
 * Component carrying an isSafe flag, true unless changed.
 */
using UnityEngine;

public class SafePoints : MonoBehaviour
{
    public bool isSafe = true;
}
