using System;
using UnityEngine;

public class ErrorScreenHandler : MonoBehaviour
{
    public void ShowErrorScreen(string message, Action onRetry) { }
}
