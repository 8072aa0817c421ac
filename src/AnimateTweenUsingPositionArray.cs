using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Position-only sibling of AnimateTweenUsingPositionRotationArray: tweens the object between
/// stored local positions (0 = shown, 1 = hidden).
/// </summary>
public class AnimateTweenUsingPositionArray : MonoBehaviour
{
    public Vector3[] positionTarget;
    public float time = 0.7f;

    public void MoveToPostion(int i)
    {
        MoveToPostion(i, false, 0);
    }

    public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay)
    {
        MoveToPostion(i, shouldDisableAfterFinish, delay, () => { });
    }

    // An index past the end does nothing.
    public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay, Action onComplete)
    {
        if (i < positionTarget.Length)
            StartCoroutine(Move(i, shouldDisableAfterFinish, delay, onComplete));
    }

    // Without a delay the tween starts at once; onComplete and hiding come after it ends.
    IEnumerator Move(int i, bool shouldDisable, float delay, Action onComplete)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);
        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, iTween.Hash("position", positionTarget[i], "time", time, "islocal", true));
        yield return new WaitForSeconds(time);
        onComplete();
        if (shouldDisable)
            gameObject.SetActive(false);
    }
}
