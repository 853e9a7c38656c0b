/*
 * Checks three things. Starting the game goes through the loading scene into the level map with no
 * exceptions. Every data table lands in GameData with its expected size for all three languages,
 * and a second pass through loading leaves those counts unchanged. Each ramen a level offers can
 * be built from the foods on that level's bench.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void LoadingReadsEveryTableThenAsksForTheLevelMap()
    {
        string log = TestPlayer.ToMap();
        Assert.Contains("[scene] LoadingScene", log);
        Assert.Contains("[scene] LevelScene", log);
        Assert.Equal(0, Engine.ExceptionCount);

        Assert.Equal(15, GameData.DrinkList.Count);
        Assert.Equal(8, GameData.GuestList.Count);
        Assert.Equal(1, GameData.GuestList[0].AppearLevel);
        Assert.Equal(82, GameData.RamenList.Count);
        Assert.Equal(180, GameData.LevelBtnPos.Count);
        Assert.Equal(40, GameData.FoodCost.Count);
        Assert.Equal(42, GameData.FoodOnBowl.Count);
        Assert.All(GameData.LevelScoreNumber, s => Assert.True(s > 0));
        // Drink names must also be unique, not merely 15 rows.
        Assert.Equal(15, GameData.DrinkList.Select(d => d.m_Name).Distinct().Count());
        for (int lang = 0; lang < 3; lang++)
        {
            LanguageRes[] res = GameData.LanguageYindao[lang];
            Assert.Equal(20, res[0].RESYINDAO.Length);
            Assert.Equal(40, res[2].RESUPGRADEINTRO.Length);
            Assert.Equal(40, res[2].RESUPGRADEEXPLAIN.Length);
            Assert.Equal(7, res[3].RESMARKETUPGRADENAME.Length);
            Assert.Equal(7, res[3].RESMARKETUPGRADEINTO.Length);
            // There are 83 names for 82 ramen: the entries after the first must all differ, one
            // per RamenList entry.
            Assert.Equal(83, res[8].RESTASKSRAMENNAME.Length);
            Assert.Equal(82, res[8].RESTASKSRAMENNAME.Skip(1).Distinct().Count());
            // There are 16 drink names, again one more than the 15 drinks.
            Assert.Equal(16, res[9].RESTASKSDRINKNAME.Length);
            Assert.Equal(9, res[10].RESTASKSCUSTOMERNAME.Length);
            Assert.Equal(11, res[14].RESLOCKNAME.Length);
            Assert.Equal(3, res[15].RESMOREGAMENAME.Length);
            Assert.Single(res[12].RESSTORECASH);
            Assert.Single(res[13].RESSTOREINTRODUCEENERGY);
        }

        // A second trip through loading reads the same tables, and the collection shows them.
        TestPlayer.Run("key Escape", "wait 1", "click Canvas/StartBtn", "wait 1", "click Canvas/MainPanel/AchievementBtn");
        Assert.Equal(0, Engine.ExceptionCount);
        Assert.Equal(82, GameData.RamenList.Count);
        Assert.Equal(15, GameData.DrinkList.Count);
        Assert.Equal(8, GameData.GuestList.Count);
    }

    [Fact]
    public void EveryOfferedRamenCanBeCookedOnItsLevelsBench()
    {
        TestPlayer.ToMap();
        Assert.Equal(new[] { 1 }, GameData.LevelNoodleviewList[0]);
        Assert.Equal(new System.Collections.Generic.List<int> { 101, 102, 301 }, GameData.NoodleInFoodList[0]);
        Assert.Contains(new Vector2(102, 3), GameData.FoodOnWorkBench[0]);
        for (int level = 1; level <= 180; level++)
        {
            // Levels share a bench in blocks of 15: levels 1 to 15 use index 0, and level 180 uses
            // 179 / 15 = 11.
            var bench = GameData.FoodOnWorkBench[(level - 1) / 15];
            Assert.Contains(new Vector2(101, 1), bench);
            Assert.DoesNotContain(bench, f => f.y >= 8 && f.y <= 10 || f.y == 17);
            foreach (int ramen in GameData.LevelNoodleviewList[level - 1])
            {
                // Ramen ids are 1-based, so ramen 1 reads NoodleInFoodList[0], which is {101, 102,
                // 301}. It starts with 101, ends with 301, and its middle food 102 is on bench 0
                // as (102, 3).
                var recipe = GameData.NoodleInFoodList[ramen - 1];
                Assert.Equal(101, recipe[0]);
                Assert.Contains(recipe[recipe.Count - 1], new[] { 301, 302 });
                foreach (int food in recipe.Skip(1).Take(recipe.Count - 2))
                    Assert.Contains(bench, f => f.x == food);
            }
        }
    }
}
