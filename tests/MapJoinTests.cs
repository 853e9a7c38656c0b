/*
 * Drives the level map through TestPlayer and checks its guide and panels: the welcome tutorial
 * steps in order, the cloud's lock explanation before and after the star gate, the one-time claim
 * tutorial, the cash display right after a material reset, and a language choice that asks for a
 * restart and survives it. Each test reaches the map with ToMap, some passing it an action that
 * sets GameData. It then clicks paths under Canvas and reads texts, active flags and GameData.
 */
using UnityEngine;
using Xunit;

public class MapJoinTests
{
    const string Tut = "Canvas/TutorialPanel";
    const string Hole = Tut + "/MaskParent/MaskImage/#0";
    static string GuideText => TestPlayer.Text(Tut + "/Guide_girl/GuideBox/GuideText");
    /// <summary>
    /// These are the guide lines of the current language, so the assertions hold whichever language
    /// GameData selects.
    /// </summary>
    static string[] Yindao => GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO;

    [Fact]
    public void WelcomeLeadsToLevelOneAndThenToPlay()
    {
        TestPlayer.ToMap();
        Assert.Equal(Yindao[0], GuideText);
        TestPlayer.Run("click " + Tut);
        Assert.Equal(Yindao[1], GuideText);
        TestPlayer.Run("click " + Hole, "wait 1");
        Assert.True(TestPlayer.Active("Canvas/StartLevelPanel"));
        Assert.Equal(Yindao[2], GuideText);
        Assert.Contains("[scene] GameScene", TestPlayer.Run("click " + Hole, "wait 1.2"));
        // The three steps are recorded in TutorialText in the order they were shown.
        Assert.Equal(new[] { "Welcome", "FirstBtn", "LevelStartBtn" }, GameData.TutorialText);
    }

    [Fact]
    public void TheCloudOverTheNextGateExplainsTheStarsItNeeds()
    {
        TestPlayer.ToMap(() => GameData.LastLevelIndex = 31);
        const string cloud = "Canvas/MainPanel/ScrollView/Scrollect/ScrollLockPan/Cloud";
        Assert.True(TestPlayer.Active(cloud));
        Assert.False(TestPlayer.Active("Canvas/LockExplainPan"));
        TestPlayer.Run("click " + cloud);
        // With LastLevelIndex 31 and no stars earned, the cloud shows lock text 2. With 30 levels
        // at 2 stars each, it shows lock text 0.
        Assert.Equal(GameData.LanguageYindao[0][(int)ResIndex.ResLock].RESLOCKNAME[2], TestPlayer.Text("Canvas/LockExplainPan/Content/Explain"));
        TestPlayer.Run("click Canvas/LockExplainPan/Content/OkBtn");
        Assert.False(TestPlayer.Active("Canvas/LockExplainPan"));

        // Just past the gate at 30 with its 60 stars: the cloud congratulates, once.
        TestPlayer.ToMap(() => { GameData.LastLevelIndex = 31; for (int i = 0; i < 30; i++) GameData.LevelStars[i] = 2; });
        TestPlayer.Run("click " + cloud);
        Assert.Equal(GameData.LanguageYindao[0][(int)ResIndex.ResLock].RESLOCKNAME[0], TestPlayer.Text("Canvas/LockExplainPan/Content/Explain"));
        TestPlayer.Run("click Canvas/LockExplainPan/Content/OkBtn");
        // Dismissing the congratulation leaves LockClickFlag false.
        Assert.False(GameData.LockClickFlag);
    }

    [Fact]
    public void TheFirstClaimShowsTheClaimTutorialOnce()
    {
        TestPlayer.ToMap(() =>
        {
            GameData.TutorialText.AddRange(new[] { "Welcome", "FirstBtn", "LevelStartBtn" });
            GameData.UpgradeRamenFlag[0] = true;
            GameData.UpgradeRamenFlag[1] = true;
            GameData.AchievementCount = 2;
        });
        TestPlayer.Run("click Canvas/MainPanel/AchievementBtn");
        Assert.Equal(Yindao[11], GuideText);
        TestPlayer.Run("click " + Hole);
        Assert.False(TestPlayer.Active(Tut));
        Assert.True(GameData.ClaimRamenFlag[0]);
        // Cash after the claim equals exactly the first ramen's RamenCash.
        Assert.Equal(GameData.RamenList[0].RamenCash, GameData.CashCount);

        // Leaving and re-entering the collection must not show the claim tutorial again, so
        // AchieveClaim appears only once in TutorialText.
        TestPlayer.Run("click Canvas/UpgradePanel/AchievementPan/CloseBtn", "key Escape", "click Canvas/StartBtn", "wait 1", "click Canvas/MainPanel/AchievementBtn");
        Assert.False(TestPlayer.Active(Tut));
        Assert.Single(GameData.TutorialText, "AchieveClaim");
    }

    [Fact]
    public void AResetShowsTheNewCashAtOnce()
    {
        TestPlayer.ToMap(() => { GameData.CashCount = 30; GameData.MaterialUpgradeList[0] = 1; });
        TestPlayer.Run("click Canvas/MainPanel/MaterialUpgradeBtn");
        // The button script is clicked directly with no wait afterwards, so the text must change
        // within the same call: cash set to 30 reads 10.
        TestPlayer.Find("Canvas/UpgradePanel/MaterialUpgradePan/ResetBtn").GetComponent<ButtonScript>()
            .OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
        Assert.Equal("10", TestPlayer.Text("Canvas/MainPanel/TopCoinPanel/Cash/CashText"));
    }

    [Fact]
    public void ChoosingALanguageAsksToRestartAndIsKeptForTheNextStart()
    {
        string log = TestPlayer.ToMap(() => GameData.LanguageIndex = 1);
        const string settings = "Canvas/UpgradePanel/SettingPan/";
        TestPlayer.Run("click Canvas/MainPanel/SettingBtn", "click " + settings + "Arab");
        Assert.True(TestPlayer.Active("Canvas/UpgradePanel/LangSelectedPanel"));
        // After noBtn, Arab/Selected is still active and no quit is requested.
        TestPlayer.Run("click Canvas/UpgradePanel/LangSelectedPanel/noBtn");
        Assert.True(TestPlayer.Active(settings + "Arab/Selected"));
        Assert.False(Engine.QuitRequested);

        TestPlayer.Run("click " + settings + "English", "click Canvas/UpgradePanel/LangSelectedPanel/okBtn");
        Assert.True(Engine.QuitRequested);

        // Setting the index back to 1 before restarting shows that English, index 0, is restored
        // by the restart rather than left over in memory.
        GameData.LanguageIndex = 1;
        TestPlayer.Start(TestPlayer.DataPath);
        TestPlayer.Run("wait 3", "click Canvas/StartBtn", "wait 1");
        Assert.Equal(0, GameData.LanguageIndex);
        Assert.Equal("Tap the first level to begin.", GuideText);
    }
}
