using System;
using UnityEngine;

/// <summary>
/// The level-select panel: slides in for a serial hunt, numbers its buttons for the current episode and starts the
/// chosen level.
/// </summary>
public class LevelButtonsInitializer : MonoBehaviour
{
    public static event Action OnLevel2Selected;
    public LevelButtonController[] buttons;
    public int levelsPerEpisode;
    int episode;
    MainMenu menu;
    bool shown;

    void Start()
    {
        levelsPerEpisode = buttons.Length;
        menu = FindObjectOfType<MainMenu>();
    }

    // Shown while the menu is on LEVELSSERIAL (set by the serial hunt buttons).
    // Button k of episode e is level (e-1)*levelsPerEpisode + k + 1; episodes count from 1.
    void Update()
    {
        if (shown != (menu.currentView == MainMenu.View.LEVELSSERIAL))
        {
            shown = !shown;
            GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(shown ? 0 : 1);
        }
        int e = Constants.CURRENT_EPISODE > 0 ? Constants.CURRENT_EPISODE : 1;
        if (e == episode)
            return;
        episode = e;
        for (int k = 0; k < buttons.Length; k++)
        {
            buttons[k].level = (e - 1) * levelsPerEpisode + k + 1;
            buttons[k].label.text = buttons[k].level.ToString();
        }
    }

    public static void SelectLevel(int level)
    {
        Constants.Selected_Level = level;
        if (level == 2 && OnLevel2Selected != null)
            OnLevel2Selected();
        MainMenu m = FindObjectOfType<MainMenu>();
        m.currentView = MainMenu.View.LEVELSMAIN;
        m.OnPlayButtonPressed();
    }
}
