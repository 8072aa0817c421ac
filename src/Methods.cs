/*
 * Plays or stops AudioSources according to two static toggles, and builds a LevelData from an
 * episode and level number.
 */
using UnityEngine;

/// <summary>
/// Sound and music helpers that honour the menu's toggles, and level data lookup.
/// </summary>
public static class Methods
{
    public static bool isSoundEnabled;
    public static bool isMusicEnabled;

    public static LevelData loadAndGetLevelData(int episode, int level)
    {
        return new LevelData { episode = episode, level = level };
    }

    public static void playMusic(AudioSource source)
    {
        // A source that is already playing is left alone, so repeated calls don't restart the
        // music.
        if (isMusicEnabled && source != null && !source.isPlaying)
        {
            source.loop = true;
            source.Play();
        }
    }

    public static void stopMusic(AudioSource source)
    {
        source.Stop();
    }

    public static void playSound(AudioSource source)
    {
        // Unlike music, a sound is played again even when it is already playing.
        if (isSoundEnabled && source != null)
            source.Play();
    }
}
