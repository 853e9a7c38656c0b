/*
 * Plays whole rounds of the game scene through RoundDriver, which starts a level by number
 * (optionally running a GameData edit first), finds the first waiting guest, cooks and serves, and
 * supplies the Panel and Bench path prefixes. Tests let simulated time pass with "wait" and read
 * GameSceneController and GuestController fields directly: score, StartFlag (false while the round
 * is paused), snack and food counts, hearts. Tutorials are tracked by keys in
 * GameData.TutorialText. A test removes a key in the setup action so that tutorial appears, then
 * checks the key is recorded once it has shown.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    const string Panel = RoundDriver.Panel;

    [Fact]
    public void ServedGuestsPayAndTheClockEndsTheRoundOpeningTheNextLevel()
    {
        RoundDriver.Start(3);
        GameSceneController game = RoundDriver.Game;
        // Level 3 opens with one customer.
        Assert.Equal(1, game.m_CustomerCount);
        int ordered = game._GuestsInGame[RoundDriver.FirstGuest()].GetComponent<GuestController>().RAMENTYPE;
        // The bowl sprite name is built from the order: "rslm", the image number, "_10" and the
        // type in two digits, so type 3 gives "..._1003".
        Assert.Equal("rslm" + GameData.RamenIMGNum(ordered) + "_10" + ordered.ToString("00"),
            TestPlayer.Get<Image>(RoundDriver.GuestPath(RoundDriver.FirstGuest()) + "/Food/ramen").sprite.name);
        RoundDriver.Serve(RoundDriver.FirstGuest());
        int first = game.m_score;
        // One served bowl pays at least 12.
        Assert.True(first >= 12);
        // The score bar fills as score over the level's top target, to three decimals; a score of
        // 12 against a target of 120 would fill 0.1.
        Assert.Equal((float)first / GameData.LevelScoreNumber[2], TestPlayer.Get<Image>(Panel + "/TopPanel/star_score/Fill").fillAmount, 3);
        // Eight seconds lets the next guest arrive and order.
        TestPlayer.Run("wait 8");
        RoundDriver.Serve(RoundDriver.FirstGuest());
        Assert.True(game.m_score > first);

        // The round clock runs out. The result shows at least one star, LastLevelIndex moves to 4
        // and level 3's stars are stored at index 2.
        TestPlayer.Run("wait 130");
        Assert.True(TestPlayer.Active(Panel + "/CompletePanel/Dlg/Close_star_1"));
        Assert.Equal(4, GameData.LastLevelIndex);
        Assert.True(GameData.LevelStars[2] >= 1);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void EachIngredientGoesInOnceAndASpoiledBowlGoesIntoTheBucket()
    {
        // Removing the key makes the UnlikeRamen tutorial show when the soup is poured.
        RoundDriver.Start(3, () => GameData.TutorialText.Remove("UnlikeRamen"));
        string noodles = RoundDriver.FoodPath(101);
        // Two clicks take only one portion (15 to 14), and the bowl holds one child.
        TestPlayer.Run("click " + noodles, "click " + noodles);
        Assert.Equal(14, TestPlayer.Find(noodles).GetComponent<FoodBtnScript>().FoodCount);
        Assert.Single(TestPlayer.Find(RoundDriver.Bench + "Bowl_1/kw_bowl").transform.Cast<Transform>());

        // The soup is refused: nothing starts cooking, and the tutorial appears.
        TestPlayer.Run("click " + RoundDriver.Bench + "Benchtable/soup_yellow", "wait 2");
        Assert.True(RoundDriver.Game.SoupBtnClickFlag == false && RoundDriver.Game.m_RamenCompleteIndex == -1);
        Assert.True(TestPlayer.Active(Panel + "/TutorialPanel"));
        Assert.Contains("UnlikeRamen", GameData.TutorialText);
        TestPlayer.Run("click " + Panel + "/TutorialPanel/MaskParent/MaskImage/#0");
        Assert.False(TestPlayer.Active(Panel + "/TutorialPanel"));
        // After the tutorial the same ingredient can be taken again (14 to 13).
        TestPlayer.Run("click " + noodles);
        Assert.Equal(13, TestPlayer.Find(noodles).GetComponent<FoodBtnScript>().FoodCount);

        // A bowl thrown away mid-cook takes its cooking along: the next bowl cooks in full.
        TestPlayer.Run("click " + RoundDriver.Bench + "Benchtable/soup_yellow", "wait 0.5", "click " + RoundDriver.Bench + "Bucket");
        RoundDriver.Cook(RoundDriver.Game.m_ramenList[0]);
        Assert.True(RoundDriver.Game.m_RamenCompleteFlag && RoundDriver.Game.m_RamenCompleteIndex == 0);
    }

    [Fact]
    public void PatienceDropsASnackAddsHeartsAndSixtyHeartsFillEveryGuest()
    {
        // Kitchen upgrade 4 puts the snack tray Food_117 on the bench, holding three snacks.
        RoundDriver.Start(3, () => GameData.KitchenUpgrade[4] = 1);
        GameSceneController game = RoundDriver.Game;
        GuestController guest = game._GuestsInGame[RoundDriver.FirstGuest()].GetComponent<GuestController>();
        // After 13 s of waiting, the first guest has dropped from five hearts to four.
        TestPlayer.Run("wait 13");
        Assert.Equal(4, guest.HEARTCOUNT);
        // Feeds the third snack to that guest, found by its sibling index, restoring five hearts
        // and leaving two snacks.
        TestPlayer.Run("click " + RoundDriver.Bench + "Benchtable/Food_117/#2", "click " + Panel + "/Guest_Parent/#" + guest.transform.GetSiblingIndex(), "wait 1");
        Assert.Equal(5, guest.HEARTCOUNT);
        Assert.Equal(2, game.SnackCount);

        TestPlayer.Run("wait 30");
        var waiting = game._GuestsInGame.Where(g => g != null).Select(g => g.GetComponent<GuestController>()).ToList();
        Assert.Contains(waiting, g => g.HEARTCOUNT < 5);
        // Sixty hearts refill every waiting guest to the maximum of five.
        game.SetCustomerHeart(60);
        Assert.All(waiting, g => Assert.Equal(5, g.HEARTCOUNT));
    }

    [Fact]
    public void AnIngredientRunsOutAndShowsTheUsedUpTutorialOnce()
    {
        RoundDriver.Start(3, () => GameData.TutorialText.Remove("UsedUp"));
        string food = RoundDriver.FoodPath(102);
        // Set to zero directly so the next click finds the ingredient used up.
        TestPlayer.Find(food).GetComponent<FoodBtnScript>().FoodCount = 0;
        // The click pauses the round, shows the tutorial and puts nothing in the bowl.
        TestPlayer.Run("click " + food);
        Assert.False(RoundDriver.Game.StartFlag);
        Assert.True(TestPlayer.Active(Panel + "/TutorialPanel"));
        Assert.Contains("UsedUp", GameData.TutorialText);
        Assert.Empty(TestPlayer.Find(RoundDriver.Bench + "Bowl_1/kw_bowl").transform.Cast<Transform>());

        // Closing the tutorial resumes the round and opens the telephone for a reorder.
        TestPlayer.Run("click " + Panel + "/TutorialPanel/MaskParent/MaskImage/#0");
        Assert.True(RoundDriver.Game.StartFlag);
        Assert.True(TestPlayer.Active(Panel + "/TelephonePanel"));
    }
}

public class TelephoneTests
{
    const string Phone = RoundDriver.Panel + "/TelephonePanel/";

    [Fact]
    public void PickUpToTheLimitFreeDeliveryComesLaterExpressAtOnceAndShortMoneyIsRefused()
    {
        RoundDriver.Start(3);
        GameSceneController game = RoundDriver.Game;
        FoodBtnScript noodles = game.FoodBtn[0].GetComponent<FoodBtnScript>();
        game.m_score = 34;
        // Score 34, then two ingredients picked; only one pick is allowed, so the count reads
        // "1/1" and the second stays unchecked.
        TestPlayer.Run("click " + RoundDriver.Bench + "market_phone", "click " + Phone + "Dlg/ContentPanel/Food_Btn_1", "click " + Phone + "Dlg/ContentPanel/Food_Btn_2");
        Assert.Equal("1/1", TestPlayer.Text(Phone + "Dlg/Get_CountText"));
        Assert.False(TestPlayer.Active(Phone + "Dlg/ContentPanel/Food_Btn_2/Check_mark"));

        // Express costs 35 for this order, so 34 is refused and nothing changes.
        TestPlayer.Run("click " + Phone + "ExpressBtn");
        Assert.Equal(34, game.m_score);
        Assert.Equal(15, noodles.FoodCount);

        // Free delivery closes the phone at once but delivers and charges about two seconds later:
        // noodles 15 to 30, score 34 - 10 = 24.
        TestPlayer.Run("click " + Phone + "FreeBtn", "wait 1");
        Assert.False(TestPlayer.Active(Phone));
        Assert.Equal(15, noodles.FoodCount);
        Assert.Equal(34, game.m_score);
        TestPlayer.Run("wait 1.2");
        Assert.Equal(30, noodles.FoodCount);
        Assert.Equal(24, game.m_score);

        // A free order's coming charge counts against an express order placed meanwhile, and each
        // order is charged its own total.
        game.m_score = 44;
        // A free order leaves a charge of 10 pending. The express order is then refused at 44,
        // since 44 - 10 = 34 is under 35.
        string order = "click " + RoundDriver.Bench + "market_phone", pick = "click " + Phone + "Dlg/ContentPanel/Food_Btn_1";
        TestPlayer.Run(order, pick, "click " + Phone + "FreeBtn", order, pick, "click " + Phone + "ExpressBtn");
        Assert.Equal(44, game.m_score);
        game.m_score = 45;
        // At 45 the express order goes through: 45 - 35 = 10 and 15 noodles at once. The pending
        // free order then lands for 60 noodles and 10 - 10 = 0.
        TestPlayer.Run("click " + Phone + "ExpressBtn");
        Assert.Equal(45, noodles.FoodCount);
        Assert.Equal(10, game.m_score);
        TestPlayer.Run("wait 2.2");
        Assert.Equal(60, noodles.FoodCount);
        Assert.Equal(0, game.m_score);
    }
}

public class PauseAndResultTests
{
    const string Pause = RoundDriver.Panel + "/PausePanel/Image/";
    const string Result = RoundDriver.Panel + "/CompletePanel/Dlg/";

    [Fact]
    public void PauseStopsTheClockAndContinueRetryAndMenuLeadOn()
    {
        RoundDriver.Start(3);
        // Starting a round records these two ad requests in this order.
        Assert.Equal(new[] { "2,2", "2,1" }, SDKManager.Requests);
        // Pausing stops the round, and the pause panel has its own sound and music toggles.
        TestPlayer.Run("click " + RoundDriver.Panel + "/TopPanel/pauseBtn");
        Assert.True(TestPlayer.Active(RoundDriver.Panel + "/PausePanel"));
        Assert.False(RoundDriver.Game.StartFlag);
        TestPlayer.Run("click " + Pause + "soundBtn", "click " + Pause + "MusicBtn");
        Assert.False(GameData.SoundFlag);
        Assert.False(GameData.MusicFlag);
        TestPlayer.Run("click " + Pause + "continueBtn");
        Assert.True(RoundDriver.Game.StartFlag);
        Assert.False(TestPlayer.Active(RoundDriver.Panel + "/PausePanel"));

        // Under 3 energy a retry goes back to the map uncharged; with 3 or more it replays.
        GameData.PowerCount = 2;
        TestPlayer.Run("click " + RoundDriver.Panel + "/TopPanel/pauseBtn");
        Assert.Contains("[scene] LevelScene", TestPlayer.Run("click " + Pause + "RetryBtn"));
        Assert.Equal(2, GameData.PowerCount);
        GameData.PowerCount = 8;
        // Starting level 3 from the map costs three (8 to 5), and the replay costs three more,
        // leaving 2.
        TestPlayer.Run("click Canvas/MainPanel/ScrollView/Scrollect/LevelBtnParent/LevelBtn_3", "click Canvas/StartLevelPanel/Content/StartBtn", "wait 1.2");
        TestPlayer.Run("click " + RoundDriver.Panel + "/TopPanel/pauseBtn");
        string log = TestPlayer.Run("click " + Pause + "RetryBtn");
        Assert.True(log.Contains("[scene] GameScene"), log);
        Assert.Equal(2, GameData.PowerCount);
        TestPlayer.Run("click " + RoundDriver.Panel + "/TopPanel/pauseBtn");
        // Menu leaves the round for the map.
        Assert.Contains("[scene] LevelScene", TestPlayer.Run("click " + Pause + "MenuBtn"));
    }

    [Fact]
    public void ResultShowsLevelStarsCountingScoreAndRewardsAndItsButtonsLeadOn()
    {
        RoundDriver.Start(3);
        GameSceneController game = RoundDriver.Game;
        // Scoring the top target earns three stars when the clock ends.
        game.SetCustomerScore(GameData.LevelScoreNumber[2]);
        int cash = GameData.CashCount, coins = GameData.CoinCount;
        TestPlayer.Run("wait 140");
        Assert.True(TestPlayer.Active(Result + "Close_star_3"));
        Assert.Equal(3, GameData.LevelStars[2]);
        // The rewards are 2 cash and coins equal to the score.
        Assert.Equal(cash + 2, GameData.CashCount);
        Assert.Equal(coins + GameData.LevelScoreNumber[2], GameData.CoinCount);
        Assert.NotNull(TestPlayer.Find(Result + "Level_Num/NUMBER"));
        // The score is drawn one image per digit, so a target of 450 gives three children.
        Assert.Equal(GameData.LevelScoreNumber[2].ToString().Length, TestPlayer.Find(Result + "ScoreIMG_num/NUMBER").transform.childCount);
        Assert.True(TestPlayer.Active(Result + "achievementBtn/Badge"));
        // Shown before its first frame, as Unity may leave the panel, it keeps its stars after.
        GameObject fresh = Object.Instantiate(TestPlayer.Find(RoundDriver.Panel + "/CompletePanel"), TestPlayer.Find(RoundDriver.Panel).transform);
        fresh.GetComponent<CompletePanelController>().InitCompleteDlg(3, 0);
        TestPlayer.Run("wait 0.1");
        Assert.True(fresh.transform.Find("Dlg/Close_star_3").gameObject.activeSelf);

        // The collection button goes to the map with the collection panel open, and level 3 can
        // still be started afterwards.
        Assert.Contains("[scene] LevelScene", TestPlayer.Run("click " + Result + "achievementBtn", "wait 0.2"));
        Assert.True(TestPlayer.Active("Canvas/UpgradePanel/AchievementPan"));
        Assert.Contains("[scene] GameScene", TestPlayer.Run("click Canvas/MainPanel/ScrollView/Scrollect/LevelBtnParent/LevelBtn_3", "click Canvas/StartLevelPanel/Content/StartBtn", "wait 1.2"));
    }
}

public class RoundTutorialTests
{
    const string Tut = RoundDriver.Panel + "/TutorialPanel";
    /// <summary>
    /// The clickable hole cut in the tutorial mask, which passes the click to what lies beneath.
    /// </summary>
    const string Hole = Tut + "/MaskParent/MaskImage/#0";

    [Fact]
    public void LevelOneGuidesTheFirstGuestFromOrderToCoins()
    {
        // Level 1 with tutorials on opens on guide text 3; a click on the panel records
        // FirstRamenView.
        RoundDriver.Start(1, skipTutorials: false);
        Assert.Equal(GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[3], TestPlayer.Text(Tut + "/Guide_girl/GuideBox/GuideText"));
        TestPlayer.Run("click " + Tut, "wait 0.2");
        Assert.Contains("FirstRamenView", GameData.TutorialText);
        int[] steps = { 5, 6, 7 };
        // Each hole click moves the guide on through texts 5, 6 and 7.
        foreach (int step in steps)
        {
            TestPlayer.Run("click " + Hole, "wait 0.2");
            Assert.Equal(GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[step], TestPlayer.Text(Tut + "/Guide_girl/GuideBox/GuideText"));
        }
        TestPlayer.Run("click " + Hole, "wait 2");
        Assert.Contains("CompleteFood", GameData.TutorialText);
        TestPlayer.Run("click " + Hole, "wait 3");
        Assert.Contains("GetCoin", GameData.TutorialText);
        // The last step serves the guest, so the score is above zero and the round runs with the
        // tutorial gone.
        TestPlayer.Run("click " + Hole, "wait 0.5");
        Assert.True(RoundDriver.Game.m_score > 0);
        Assert.True(RoundDriver.Game.StartFlag);
        Assert.False(TestPlayer.Active(Tut));
    }

    [Fact]
    public void LevelTwoShowsTheDrinkTutorial()
    {
        RoundDriver.Start(2);
        // Level 2 opens on guide text 12, then moves to 14 after one hole click.
        Assert.Equal(GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[12], TestPlayer.Text(Tut + "/Guide_girl/GuideBox/GuideText"));
        TestPlayer.Run("click " + Tut, "wait 0.2", "click " + Hole, "wait 0.2");
        Assert.Equal(GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO[14], TestPlayer.Text(Tut + "/Guide_girl/GuideBox/GuideText"));
        TestPlayer.Run("click " + Hole);
        Assert.False(TestPlayer.Active(Tut));
        Assert.True(RoundDriver.Game.StartFlag);
        // The drink ingredient at FoodBtn index 7 starts with 9 portions.
        Assert.Equal(9, RoundDriver.Game.FoodBtn[7].GetComponent<FoodBtnScript>().FoodCount);
    }
}

public class RoundMendsTests
{
    [Fact]
    public void EscapeDuringARoundSavesAndGoesToTheMap()
    {
        RoundDriver.Start(3);
        // The save is deleted first, so its presence afterwards shows that Escape wrote it.
        string save = System.IO.Path.Combine(TestPlayer.DataPath, "gamedata");
        System.IO.File.Delete(save);
        Assert.Contains("[scene] LevelScene", TestPlayer.Run("key Escape"));
        Assert.True(System.IO.File.Exists(save));
    }

    /// <summary>
    /// Starts a new level 3 round with the given fortune cat level, serves the first guest with the
    /// given number of collect taps and returns the score.
    /// </summary>
    static int FirstGuestScore(int fortuneCat, int collectTaps = 1)
    {
        RoundDriver.Start(3, () => GameData.KitchenUpgrade[3] = fortuneCat);
        RoundDriver.Serve(RoundDriver.FirstGuest(), collectTaps);
        return RoundDriver.Game.m_score;
    }

    [Fact]
    public void AServedGuestPaysOnceWithTheFortuneCatsBonus()
    {
        int plain = FirstGuestScore(0);
        // A level 1 cat adds that level's m_GiveNow, and a second collect tap pays nothing more.
        Assert.Equal(plain + GameData.KitUpgradeList[3][1].m_GiveNow, FirstGuestScore(1));
        Assert.Equal(plain, FirstGuestScore(0, collectTaps: 2));
    }

    [Fact]
    public void EachSnackRefillCostsFortyMoreThanTheLast()
    {
        // Snacks enabled, with 100 cash to pay for refills.
        RoundDriver.Start(3, () => { GameData.KitchenUpgrade[4] = 1; GameData.CashCount = 100; });
        string tray = RoundDriver.Bench + "Benchtable/Food_117";
        string guest = RoundDriver.Panel + "/Guest_Parent/#0";
        for (int refill = 0; refill < 2; refill++)
        {
            // Feeds snacks #2, #1 and #0 to the first guest to empty the tray before each refill.
            for (int snack = 3; snack > 0; snack--)
                TestPlayer.Run("click " + tray + "/#" + (snack - 1), "click " + guest, "wait 0.6");
            Assert.Equal(0, RoundDriver.Game.SnackCount);
            TestPlayer.Run("click " + tray, "click " + RoundDriver.Panel + "/SnackBuyPan/BuysnackBtn");
            Assert.Equal(3, RoundDriver.Game.SnackCount);
        }
        // The first refill costs 20 and the second 20 + 40 = 60, leaving 20 of 100.
        Assert.Equal(100 - 20 - 60, GameData.CashCount);
    }
}

public class RoundLaterTutorialTests
{
    const string Tut = RoundDriver.Panel + "/TutorialPanel";
    static string GuideText => TestPlayer.Text(Tut + "/Guide_girl/GuideBox/GuideText");
    static string[] Yindao => GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResYindao].RESYINDAO;

    [Fact]
    public void AWonRoundPointsToTheCollectionOnce()
    {
        // With the Achievement key removed and the top target scored, the tutorial appears after
        // the round ends.
        RoundDriver.Start(3, () => GameData.TutorialText.Remove("Achievement"));
        RoundDriver.Game.SetCustomerScore(GameData.LevelScoreNumber[2]);
        TestPlayer.Run("wait 142");
        Assert.Equal(Yindao[10], GuideText);
        // The collection button is clicked through the mask hole, and the key ends up in
        // TutorialText exactly once.
        Assert.Contains("[scene] LevelScene", TestPlayer.Run("click " + Tut + "/MaskParent/MaskImage/#0/Dlg/achievementBtn", "wait 0.2"));
        Assert.True(TestPlayer.Active("Canvas/UpgradePanel/AchievementPan"));
        Assert.Single(GameData.TutorialText, "Achievement");
    }

    [Fact]
    public void AnAngryGuestShowsTheSnackTutorialWhenSnacksAreBought()
    {
        // Snacks must be owned for the snack tutorial to appear.
        RoundDriver.Start(3, () => { GameData.TutorialText.Remove("UseSnack"); GameData.KitchenUpgrade[4] = 1; });
        GuestController guest = RoundDriver.Game._GuestsInGame[RoundDriver.FirstGuest()].GetComponent<GuestController>();
        // After 42 s a guest is angry enough that the round pauses on guide text 17.
        TestPlayer.Run("wait 42");
        Assert.Equal(Yindao[17], GuideText);
        Assert.False(RoundDriver.Game.StartFlag);
        int hearts = guest.HEARTCOUNT;
        TestPlayer.Run("click " + Tut + "/MaskParent/MaskImage/#0");
        Assert.False(TestPlayer.Active(Tut));
        // The round stays paused after the tutorial closes and resumes only once the snack is
        // given, which also raises the guest's hearts.
        TestPlayer.Run("click " + RoundDriver.Bench + "Benchtable/Food_117/#2", "click " + RoundDriver.Panel + "/Guest_Parent/#" + guest.transform.GetSiblingIndex(), "wait 1");
        Assert.True(RoundDriver.Game.StartFlag);
        Assert.Equal(2, RoundDriver.Game.SnackCount);
        Assert.True(guest.HEARTCOUNT > hearts);
    }
}
