// The level scenes: the tutorial level (LevelScene1) and the combat levels.
using UnityEngine;

public static partial class Scenes
{
    static void TutorialLevel()
    {
    }

    static void CombatLevel(int level)
    {
    }
}
