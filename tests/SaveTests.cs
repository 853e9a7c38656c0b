/*
 * Checks the save round trip through GameSaveController, which writes GameData to a "gamedata"
 * file under Application.persistentDataPath and reads it back into the static fields. FreshSave
 * points that path at a new temporary folder and reads it, so each test starts from defaults.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests
{
    static void FreshSave()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "ramen-save-" + Guid.NewGuid().ToString("N"));
        new GameSaveController().GamedataRead();
    }

    [Fact]
    public void ProgressIsWrittenAndReadBack()
    {
        FreshSave();
        GameData.LastLevelIndex = 3;
        GameData.LevelStars[0] = 3;
        GameData.LevelStars[1] = 2;
        GameData.CoinCount = 1234;
        GameData.TutorialText.Add("Welcome");
        new GameSaveController().GameDataSave();

        GameData.CoinCount = 0;
        GameData.TutorialText = new System.Collections.Generic.List<string>();
        new GameSaveController().GamedataRead();
        Assert.Equal(1234, GameData.CoinCount);
        // The total is derived from the stored level stars: 3 + 2 = 5.
        Assert.Equal(5, GameData.TotalStarCount);
        Assert.Contains("Welcome", GameData.TutorialText);
    }

    [Fact]
    public void EnergyRefillsOnePointPerFiveMinutesUpTo24()
    {
        const string power = "Canvas/MainPanel/TopCoinPanel/Power/PowerText";
        // Twenty-three minutes at one point per five gives 4 points, so 10 becomes 14.
        TestPlayer.ToMap(() => { GameData.PowerCount = 10; GameData.PowerTime = DateTime.Now.AddMinutes(-23); });
        Assert.Equal("14/24", TestPlayer.Text(power));
        // Restarting twice from the same data adds no refill twice; the count stays 14.
        TestPlayer.Start(TestPlayer.DataPath);
        TestPlayer.Run("wait 3", "key Escape");
        TestPlayer.Start(TestPlayer.DataPath);
        TestPlayer.Run("wait 3", "click Canvas/StartBtn", "wait 1");
        Assert.Equal("14/24", TestPlayer.Text(power));

        // Five hours would give 60 points, but the count stops at 24.
        GameData.PowerTime = DateTime.Now.AddHours(-5);
        new GameSaveController().GameDataSave();
        new GameSaveController().GamedataRead();
        Assert.Equal(24, GameData.PowerCount);
    }

    [Fact]
    public void SaveHoldingAnotherTypeIsRefused()
    {
        FreshSave();
        GameData.CoinCount = 77;
        using (var stream = File.Create(Path.Combine(Application.persistentDataPath, "gamedata")))
            new BinaryFormatter().Serialize(stream, new Version(1, 2));
        // A save holding another type is refused with an exception, and in-memory data keeps its
        // value.
        Assert.Throws<SerializationException>(() => new GameSaveController().GamedataRead());
        Assert.Equal(77, GameData.CoinCount);
    }
}
