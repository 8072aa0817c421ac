/*
 * Runs the pre-play tutorial step on the main menu. Enabling subscribes to MainMenu's play and
 * level-one events and sets the static GoToGameplay flag, and Start shows the options button and
 * logs a design event. Pressing play activates PlayEnforcer and types a message, one character at
 * a time, into its first empty TextMesh. Pressing level one logs another event and hides
 * PlayEnforcer again.
 */
using UnityEngine;
using System.Collections;

public class Tank3DBeforePlayTutorial : MonoBehaviour
{
    public Transform OptionsButton;
    public Transform PlayEnforcer;

    public static bool GoToGameplay = false;

    void OnEnable()
    {
        MainMenu.OnPlayPressed += OnPlayPressed;
        MainMenu.OnLevel1Pressed += OnToGamePlayPressed;
        // This is set on every enable and is not cleared anywhere in this class, so once this
        // object has been enabled the flag stays true.
        GoToGameplay = true;

    }

    void OnDisable()
    {
        MainMenu.OnPlayPressed -= OnPlayPressed;
        MainMenu.OnLevel1Pressed -= OnToGamePlayPressed;
    }

    // Use this for initialization
    void Start()
    {
        OptionsButton.gameObject.SetActive(true);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnPlayPressed()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome:Play");
        ActivateObject(PlayEnforcer, "Lets get familiar with what we have!", 56);
    }

    void ActivateObject(Transform objectToActivate, string str, int width)
    {
        objectToActivate.gameObject.SetActive(true);
        TextMesh[] texts = objectToActivate.GetComponentsInChildren<TextMesh>();
        foreach (TextMesh text in texts)
        {
            // Only the first empty TextMesh gets the message, because the break stops any later
            // empty ones from being filled too.
            if (text.text.Equals(string.Empty))
            {
                SetText(text, str, width);
                break;
            }
        }
    }


    void SetText(TextMesh text, string str, int width)
    {
        StartCoroutine(AnimateText(text, Constants.ResolveTextSize(str, width), 28));

    }


    IEnumerator AnimateText(TextMesh text, string str, int speed)
    {
        // The loop starts at 1, so the first step already shows one character. With speed 28, each
        // step waits about 0.036 seconds.
        for (int i = 1; i <= str.Length; i++)
        {
            text.text = str.Substring(0, i);
            yield return new WaitForSeconds(1.0f / speed);
        }
    }


    void OnToGamePlayPressed()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome:Play:Battle");
        PlayEnforcer.gameObject.SetActive(false);
    }
}
