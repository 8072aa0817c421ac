using UnityEngine;

public static class Methods
{
    public static bool isSoundEnabled;
    public static bool isMusicEnabled;
    public static LevelData loadAndGetLevelData(int episode, int level) { return null; }
    public static void playMusic(AudioSource source) { }
    public static void stopMusic(AudioSource source) { }
    public static void playSound(AudioSource source) { }
}
