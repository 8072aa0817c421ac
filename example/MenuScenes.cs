// The menu scenes: "MainMenu" and "LocaleSelection".
using UnityEngine;

public static partial class Scenes
{
    static void MenuScene()
    {
    }

    static void LocaleScene()
    {
    }
}
