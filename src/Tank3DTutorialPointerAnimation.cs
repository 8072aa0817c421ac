/*
 * Starts an endless LeanTween ping-pong on this object at Start, either scaling by ScaleFactor or
 * moving by TranslationVector from its current local position, 0.5 seconds each way. Scaling wins
 * if both flags are set.
 */
using UnityEngine;

public class Tank3DTutorialPointerAnimation : MonoBehaviour
{
    public bool IsScaleAnimation = false;
    public bool IsTranslationAnimation = false;

    public Vector3 TranslationVector;
    public float ScaleFactor;
    // Use this for initialization
    void Start()
    {
        if (IsScaleAnimation)
        {
            LeanTween.scale(this.gameObject, Vector2.one * ScaleFactor, 0.5f).setLoopPingPong();
        }
        else if (IsTranslationAnimation)
        {
            LeanTween.moveLocal(this.gameObject, transform.localPosition + TranslationVector, 0.5f).setLoopPingPong();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
