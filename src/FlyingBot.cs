using UnityEngine;

public class FlyingBot : MonoBehaviour
{
    public Animator animator;

    // The flying body falls: the "FlyingBot" child goes, the "HIPS" body shows.
    public void AnimateDeath()
    {
        Transform t = transform.Find("FlyingBot");
        if (t) t.gameObject.SetActive(false);
        t = transform.Find("HIPS");
        if (t) t.gameObject.SetActive(true);
        if (animator) animator.SetTrigger("Death");
    }
}
