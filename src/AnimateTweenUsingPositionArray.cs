using System;
using UnityEngine;

public class AnimateTweenUsingPositionArray : MonoBehaviour
{
    public Vector3[] positionTarget;
    public void MoveToPostion(int i) { }
    public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay) { }
    public void MoveToPostion(int i, bool shouldDisableAfterFinish, float delay, Action onComplete) { }
}
