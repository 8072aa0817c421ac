/*
 * Loads each listed scene, runs it for ten seconds of frames, and fails on any recorded exception
 * or any log line starting with "Error:".
 */
using UnityEngine;
using Xunit;

public class ScenesTests
{
    [Theory]
    [InlineData("MainMenu"), InlineData("LocaleSelection"), InlineData("LevelScene1"), InlineData("LevelScene2")]
    public void Each_scene_runs_ten_seconds_without_an_exception(string scene)
    {
        Play.Level(scene);
        Engine.Run(10, Host.Frame);
        Assert.Empty(Engine.Exceptions);
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Error:"));
    }
}
