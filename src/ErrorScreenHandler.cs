using System;
using UnityEngine;

/// <summary>
/// Error popup: shows the server message; its retry button runs the stored retry.
/// </summary>
public class ErrorScreenHandler : MonoBehaviour
{
    public TextMesh messageText;
    Action retry;

    public void ShowErrorScreen(string message, Action onRetry)
    {
        gameObject.SetActive(true);
        messageText.text = message;
        retry = onRetry;
    }

    // The retry button's message.
    public void OnRetryPressed()
    {
        gameObject.SetActive(false);
        retry();
    }
}
