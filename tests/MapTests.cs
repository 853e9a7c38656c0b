/*
 * Exercises the level map and its side panels through TestPlayer, which drives the game by scene
 * paths and command strings ("click", "wait", "key") and returns a log in which scene loads appear
 * as "[scene] Name". Each test calls TestPlayer.ToMap first, sometimes with an action that edits
 * GameData before the map is shown. The map's labels and buttons reflect those edits, as the
 * assertions check. GameData is shared static state, so tests read its fields right after a click
 * instead of going through the UI. SDKManager.Requests collects ad calls as strings, and
 * Engine.ExceptionCount counts errors thrown during frames.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Prefix of the level button container; its buttons are named "LevelBtn_N" with N counting
    /// from 1.
    /// </summary>
    const string Map = "Canvas/MainPanel/ScrollView/Scrollect/LevelBtnParent/";
    const string Panels = "Canvas/UpgradePanel/";

    [Fact]
    public void MapShowsOpenLevelsMoneyAndRefillCountdown()
    {
        // Only level 1 has stars here, so it is the only open level.
        TestPlayer.ToMap(() => { GameData.CoinCount = 123; GameData.CashCount = 45; GameData.HaveStar = 6; GameData.LevelStars[0] = 2; });
        Transform buttons = TestPlayer.Find(Map).transform;
        Assert.Equal("levelBtn_2", TestPlayer.Get<UnityEngine.UI.Image>(Map + "LevelBtn_1").sprite.name);
        // Counts only direct children whose names carry the button prefix.
        Assert.Equal(180, buttons.Cast<Transform>().Count(t => t.name.StartsWith("LevelBtn_")));
        Assert.NotNull(TestPlayer.Find(Map + "LevelBtn_1/NUMBER"));
        // The locked second level has no NUMBER child, unlike the open first one.
        Assert.Null(TestPlayer.Find(Map + "LevelBtn_2/NUMBER"));
        Assert.Equal("45", TestPlayer.Text("Canvas/MainPanel/TopCoinPanel/Cash/CashText"));
        Assert.Equal("123", TestPlayer.Text("Canvas/MainPanel/TopCoinPanel/Coin/CoinText"));
        Assert.Equal("24/24", TestPlayer.Text("Canvas/MainPanel/TopCoinPanel/Power/PowerText"));
        Assert.Equal("6", TestPlayer.Text("Canvas/MainPanel/TotalStarView/StarText"));
        // With energy full, the refill countdown panel stays hidden.
        Assert.False(TestPlayer.Active("Canvas/MainPanel/PowerTimePanel"));

        // Drops energy below the cap and dates the last refill one minute back, so the countdown
        // appears after a frame.
        GameData.PowerCount = 20;
        GameData.PowerTime = DateTime.Now.AddMinutes(-1);
        TestPlayer.Run("wait 0.1");
        Assert.True(TestPlayer.Active("Canvas/MainPanel/PowerTimePanel/Time_num/NUMBER"));
        // Five minutes back is one full refill step, so 20 becomes 21 on the next update.
        GameData.PowerTime = DateTime.Now.AddMinutes(-5);
        TestPlayer.Run("wait 0.1");
        Assert.Equal("21/24", TestPlayer.Text("Canvas/MainPanel/TopCoinPanel/Power/PowerText"));

        // Escape on the map leads back to the title scene.
        Assert.Contains("[scene] MenuScene", TestPlayer.Run("key Escape"));
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void LevelButtonOpensStartPanelAndPlayCostsThreeEnergy()
    {
        // Two energy is less than the three a play costs.
        TestPlayer.ToMap(() => GameData.PowerCount = 2);
        // A locked level's button does nothing: no panel, no ad request and no exception.
        TestPlayer.Run("click " + Map + "LevelBtn_5");
        Assert.Equal(0, Engine.ExceptionCount);
        Assert.False(TestPlayer.Active("Canvas/StartLevelPanel"));
        Assert.Empty(SDKManager.Requests);
        TestPlayer.Run("click " + Map + "LevelBtn_1");
        Assert.True(TestPlayer.Active("Canvas/StartLevelPanel"));
        // Level 1's target score is shown on the start panel.
        Assert.Equal("20", TestPlayer.Text("Canvas/StartLevelPanel/Content/Next_target_score"));
        Assert.NotNull(TestPlayer.Find("Canvas/StartLevelPanel/Content/Level_num/NUMBER"));
        // Exactly one dish row, flagged New.
        Assert.Single(TestPlayer.Find("Canvas/StartLevelPanel/Content/View_RamenPanel/Ramen_Content/Content").transform.Cast<Transform>());
        Assert.True(TestPlayer.Active("Canvas/StartLevelPanel/Content/View_RamenPanel/Ramen_Content/Content/#0/New"));

        // With too little energy, Start neither loads the game nor charges anything.
        Assert.DoesNotContain("GameScene", TestPlayer.Run("click Canvas/StartLevelPanel/Content/StartBtn", "wait 1.5"));
        Assert.Equal(2, GameData.PowerCount);
        TestPlayer.Run("click Canvas/StartLevelPanel/Content/CloseBtn");
        Assert.False(TestPlayer.Active("Canvas/StartLevelPanel"));

        GameData.PowerCount = 24;
        TestPlayer.Run("click " + Map + "LevelBtn_1");
        // Start is clicked twice, yet energy drops only once (24 to 21) and LevelIndex records
        // level 1.
        Assert.Contains("[scene] GameScene", TestPlayer.Run("click Canvas/StartLevelPanel/Content/StartBtn", "click Canvas/StartLevelPanel/Content/StartBtn", "wait 1.5"));
        Assert.Equal(21, GameData.PowerCount);
        Assert.Equal(1, GameData.LevelIndex);
    }

    [Fact]
    public void CollectionHidesUnknownAndClaimsKnownOnce()
    {
        // Marks the first dish as known and sets one unclaimed achievement, which the badge shows
        // as "1".
        TestPlayer.ToMap(() => { GameData.UpgradeRamenFlag[0] = true; GameData.AchievementCount = 1; });
        Assert.Equal("1", TestPlayer.Text("Canvas/MainPanel/AchievementBtn/Badge/BadgeText"));
        TestPlayer.Run("click Canvas/MainPanel/AchievementBtn");
        const string rows = Panels + "AchievementPan/A_content/Content/";
        // The dish tab lists 82 rows; a dish not yet known shows "xxx" instead of its reward.
        Assert.Equal(82, TestPlayer.Find(rows).transform.childCount);
        Assert.Equal("xxx", TestPlayer.Text(rows + "#1/Cash_T"));

        // Clicking a known dish's lock claims its reward once. Cash and coins must then equal that
        // dish's RamenCash and RamenPoint, which assumes both started at zero.
        TestPlayer.Run("click " + rows + "#0/Lock");
        Assert.Equal(GameData.RamenList[0].RamenCash, GameData.CashCount);
        Assert.Equal(GameData.RamenList[0].RamenPoint, GameData.CoinCount);
        Assert.True(TestPlayer.Active(rows + "#0/checkmark"));
        Assert.False(TestPlayer.Active(rows + "#0/Lock"));
        Assert.False(TestPlayer.Active("Canvas/MainPanel/AchievementBtn/Badge"));

        // The guest tab swaps the same content to 8 rows.
        TestPlayer.Run("click " + Panels + "AchievementPan/GuestTab");
        Assert.Equal(8, TestPlayer.Find(rows).transform.childCount);
        // Closing hides the whole UpgradePanel, not just the collection.
        TestPlayer.Run("click " + Panels + "AchievementPan/CloseBtn");
        Assert.False(TestPlayer.Active("Canvas/UpgradePanel"));
    }

    [Fact]
    public void IngredientUpgradeCostsFiveStarsAndResetNeedsTwentyCash()
    {
        // Twenty stars are enough for three upgrades at five stars each.
        TestPlayer.ToMap(() => { GameData.HaveStar = 20; GameData.CashCount = 10; });
        TestPlayer.Run("click Canvas/MainPanel/MaterialUpgradeBtn");
        const string row = Panels + "MaterialUpgradePan/A_content/Content/#0/";
        // 20 - 3 × 5 = 5 stars left; level 3 shows "Max" and hides its button.
        for (int i = 0; i < 3; i++) TestPlayer.Run("click " + row + "upgradeBtn");
        Assert.Equal(3, GameData.MaterialUpgradeList[0]);
        Assert.Equal(5, GameData.HaveStar);
        Assert.Equal("Max", TestPlayer.Text(row + "LevelText"));
        Assert.False(TestPlayer.Active(row + "upgradeBtn"));

        // With 10 cash the reset is refused with a tip, and the level stays at 3.
        TestPlayer.Run("click " + Panels + "MaterialUpgradePan/ResetBtn");
        Assert.Equal("纸币不足", TestPlayer.Text("Canvas/TIP(Clone)/Message"));
        Assert.Equal(3, GameData.MaterialUpgradeList[0]);

        // With 25 cash the reset charges 20 (25 to 5), returns the 15 spent stars (5 to 20) and
        // clears the level to 0.
        GameData.CashCount = 25;
        TestPlayer.Run("click " + Panels + "MaterialUpgradePan/ResetBtn", "wait 0.5");
        Assert.Equal(5, GameData.CashCount);
        Assert.Equal(20, GameData.HaveStar);
        Assert.Equal(0, GameData.MaterialUpgradeList[0]);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void KitchenUpgradeIsBoughtWhenAffordable()
    {
        // One coin short of the first kitchen upgrade's 5000 price.
        TestPlayer.ToMap(() => GameData.CoinCount = 4999);
        TestPlayer.Run("click Canvas/MainPanel/KitchenUpgradeBtn");
        const string tea = Panels + "KitchenUpgradePan/A_content/Viewport/Content/#0/";
        Assert.Equal("5000", TestPlayer.Text(tea + "Point_T"));
        TestPlayer.Run("click " + tea + "upgradeBtn");
        // The refusal shows a tip and leaves the upgrade at level 1.
        Assert.Equal("金币或纸币不足", TestPlayer.Text("Canvas/TIP(Clone)/Message"));
        Assert.Equal(1, GameData.KitchenUpgrade[0]);

        // 6000 - 5000 leaves 1000; level 2 then shows its next price of 10000.
        GameData.CoinCount = 6000;
        TestPlayer.Run("click " + tea + "upgradeBtn");
        Assert.Equal(2, GameData.KitchenUpgrade[0]);
        Assert.Equal(1000, GameData.CoinCount);
        Assert.Equal("10000", TestPlayer.Text(tea + "Point_T"));
    }

    [Fact]
    public void SoundAndMusicToggleAndAreSaved()
    {
        TestPlayer.ToMap();
        // Each toggle is clicked once, turning sound and music from on to off.
        TestPlayer.Run("click Canvas/MainPanel/SettingBtn", "click " + Panels + "SettingPan/Sound", "click " + Panels + "SettingPan/Music");
        Assert.False(GameData.SoundFlag);
        Assert.False(GameData.MusicFlag);
        Assert.True(TestPlayer.Active(Panels + "SettingPan/Sound/Off"));
        // The map's AudioSource is switched off along with them.
        Assert.False(TestPlayer.Get<AudioSource>("Canvas/MainPanel").enabled);
        // Reading the save after setting the flag in memory brings back false, so the click itself
        // wrote the save.
        GameData.SoundFlag = true;
        new GameSaveController().GamedataRead();
        Assert.False(GameData.SoundFlag);
        TestPlayer.Run("click " + Panels + "SettingPan/Sound");
        Assert.True(GameData.SoundFlag);
    }

    [Fact]
    public void MoreGamesAndFreeGamePanelsCloseWithAnAdRequest()
    {
        TestPlayer.ToMap();
        // Cleared so only this test's requests are compared.
        SDKManager.Requests.Clear();
        TestPlayer.Run("click Canvas/MainPanel/MoregameBtn");
        Assert.True(TestPlayer.Active(Panels + "MoregamePan"));
        Assert.NotEmpty(TestPlayer.Text(Panels + "MoregamePan/Ramenchef/explain"));
        TestPlayer.Run("click " + Panels + "MoregamePan/CloseBtn");
        Assert.False(TestPlayer.Active(Panels + "MoregamePan"));
        TestPlayer.Run("click Canvas/MainPanel/FreeBtn");
        Assert.True(TestPlayer.Active(Panels + "FreegamePan"));
        TestPlayer.Run("click " + Panels + "FreegamePan/NObtn");
        Assert.False(TestPlayer.Active(Panels + "FreegamePan"));
        // Closing each panel records one request.
        Assert.Equal(new[] { "2,1", "2,1" }, SDKManager.Requests);
    }

    [Fact]
    public void AdRequestsReachTheSdkAndRewardsComeOnlyFromItsCallback()
    {
        TestPlayer.ToMap();
        const string shop = "Canvas/ItemShop/ItemShopPanel/";
        TestPlayer.Run("click Canvas/MainPanel/TopCoinPanel/Coin", "click " + shop + "TabCoin");
        Assert.True(TestPlayer.Active(shop + "BtnCoin/FreeCoins"));
        SDKManager.Requests.Clear();
        // The free button sends one request but pays nothing by itself.
        TestPlayer.Run("click " + shop + "BtnCoin/FreeCoins", "wait 1");
        Assert.Equal(new[] { "2,0" }, SDKManager.Requests);
        Assert.Equal(0, GameData.CoinCount);

        // CallBack pays according to the free button clicked last: 2000 coins, then 50 cash, then
        // energy filled from 3 to 24.
        var ad = TestPlayer.Get<Adbtn>("Canvas/ItemShop");
        ad.CallBack();
        Assert.Equal(2000, GameData.CoinCount);
        TestPlayer.Run("click " + shop + "TabCash", "click " + shop + "BtnCash/FreeCash");
        ad.CallBack();
        Assert.Equal(50, GameData.CashCount);
        GameData.PowerCount = 3;
        TestPlayer.Run("click " + shop + "TabEnergy", "click " + shop + "BtnEnergy/FreeEnergy");
        ad.CallBack();
        Assert.Equal(24, GameData.PowerCount);
    }

    [Fact]
    public void AdOnlyButtonsHideWhenTheSdkIsNotAnAdSdk()
    {
        TestPlayer.ToMap();
        // After the type is changed, the test leaves for the title and comes back so the shop is
        // shown again under NORMAL, which hides the free button and keeps Buy.
        UnityEngine.Object.FindObjectOfType<SDKManager>().m_SDKType = SDKType.NORMAL;
        TestPlayer.Run("key Escape", "click Canvas/StartBtn", "wait 1", "click Canvas/MainPanel/TopCoinPanel/Cash");
        Assert.False(TestPlayer.Active("Canvas/ItemShop/ItemShopPanel/BtnCash/FreeCash"));
        Assert.True(TestPlayer.Active("Canvas/ItemShop/ItemShopPanel/BtnCash/Buy"));
    }

    [Fact]
    public void ItemShopOpensSwitchesTabsAndCloses()
    {
        TestPlayer.ToMap();
        const string shop = "Canvas/ItemShop/ItemShopPanel";
        Assert.False(TestPlayer.Active(shop));
        TestPlayer.Run("click Canvas/MainPanel/TopCoinPanel/Cash");
        // Opening from the cash counter lands on the cash tab; tabs replace each other.
        Assert.True(TestPlayer.Active(shop + "/BtnCash"));
        TestPlayer.Run("click " + shop + "/TabEnergy");
        Assert.True(TestPlayer.Active(shop + "/BtnEnergy"));
        Assert.False(TestPlayer.Active(shop + "/BtnCash"));
        TestPlayer.Run("click " + shop + "/CloseBtn");
        Assert.False(TestPlayer.Active(shop));
    }

    [Fact]
    public void TipMessageGoesAfterOneAndAHalfSeconds()
    {
        TestPlayer.ToMap();
        // ShowMessage puts a "TIP(Clone)" object under Canvas.
        UnityEngine.Object.FindObjectOfType<TIP>().ShowMessage("hello");
        Assert.Equal("hello", TestPlayer.Text("Canvas/TIP(Clone)/Message"));
        // Still present at 1.3 s and gone by 1.6 s, which bounds its lifetime between the two.
        TestPlayer.Run("wait 1.3");
        Assert.NotNull(TestPlayer.Find("Canvas/TIP(Clone)"));
        TestPlayer.Run("wait 0.3");
        Assert.Null(TestPlayer.Find("Canvas/TIP(Clone)"));
    }
}
