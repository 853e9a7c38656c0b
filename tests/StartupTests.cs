/*
 * Starts the player from nothing and checks that the splash gives way to the title within three
 * seconds, and that Escape on the title saves and asks to quit.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartupTests
{
    [Fact]
    public void SplashLeadsToTitleAndEscapeSavesAndQuits()
    {
        TestPlayer.Start();
        Assert.Equal("SplashScene", Engine.CurrentScene);
        string log = TestPlayer.Run("wait 3");
        Assert.Contains("[scene] MenuScene", log);
        Assert.NotNull(GameObject.Find("StartBtn"));

        TestPlayer.Run("key Escape");
        Assert.True(Engine.QuitRequested);
        Assert.True(File.Exists(Path.Combine(TestPlayer.DataPath, "gamedata")));
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
