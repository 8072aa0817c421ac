using UnityEngine;

public class FlyingBot : MonoBehaviour
{
    public void AnimateDeath() { }
}
