using UnityEngine;

/// <summary>
/// On the RateUs popup: its two buttons' messages. Both close it and free the menu's input; rating stops the prompt.
/// </summary>
public class RateUsPanel : MonoBehaviour
{
    void OnRatePressed()
    {
        PreferenceManager.HasRatedUs = true;
        OnLaterPressed();
    }

    void OnLaterPressed()
    {
        GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1);
        FindObjectOfType<MainMenu>().SetIgnoreInput(false);
    }
}
