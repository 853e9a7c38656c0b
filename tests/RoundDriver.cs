using System;
using System.Linq;
using UnityEngine;

/// <summary>Plays a round through the player's clicks, as a person would.</summary>
public static class RoundDriver
{
    public const string Panel = "Canvas/GameRoot/GameControllerPanel";
    public static readonly string[] SkippedTutorials = { "Welcome", "FirstBtn", "LevelStartBtn", "AchieveClaim", "UnlikeRamen", "UsedUp", "UseSnack", "NewItem1", "Achievement" };

    public static GameSceneController Game => GameObject.Find("GameControllerPanel").GetComponent<GameSceneController>();
    public static string Bench => Panel + "/WORKBENCH_" + GameData.KitchenUpgrade[6] + "/";

    /// <summary>The map with this save, then the level's Play; the round has begun when it returns.</summary>
    public static string Start(int level, Action setup = null, bool skipTutorials = true)
    {
        TestPlayer.ToMap(() =>
        {
            GameData.LastLevelIndex = Math.Max(level, GameData.LastLevelIndex);
            if (skipTutorials) GameData.TutorialText.AddRange(SkippedTutorials);
            setup?.Invoke();
        });
        return TestPlayer.Run("click Canvas/MainPanel/ScrollView/Scrollect/LevelBtnParent/LevelBtn_" + level,
            "click Canvas/StartLevelPanel/Content/StartBtn", "wait 1.2", "wait 4.5");
    }

    public static string FoodPath(int food)
    {
        int slot = Array.FindIndex(Game.FoodBtn, b => b.GetComponent<FoodBtnScript>() is FoodBtnScript f && f.FoodName == food && f.FoodType == "Food");
        return Bench + "Benchtable/Food_1" + (slot + 1).ToString("00");
    }

    /// <summary>Puts a ramen's ingredients in the bowl and adds its soup; the soup cooks meanwhile.</summary>
    public static void Cook(int ramen)
    {
        var recipe = GameData.NoodleInFoodList[ramen - 1];
        foreach (int food in recipe.Take(recipe.Count - 1)) TestPlayer.Run("click " + FoodPath(food));
        TestPlayer.Run("click " + Bench + "Benchtable/" + (recipe.Last() == 301 ? "soup_yellow" : "soup_red"), "wait 2");
    }

    public static string GuestPath(int slot) => Panel + "/Guest_Parent/" + Game._GuestsInGame[slot].name;

    /// <summary>Cooks and serves the guest in the slot its ramen and drink, then collects its coins
    /// with as many taps.</summary>
    public static void Serve(int slot, int collectTaps = 1)
    {
        GuestController guest = Game._GuestsInGame[slot].GetComponent<GuestController>();
        string path = "click " + Panel + "/Guest_Parent/#" + guest.transform.GetSiblingIndex();
        Cook(guest.RAMENTYPE);
        TestPlayer.Run(path, "wait 3");
        if (guest.DRINKTYPE > 0) TestPlayer.Run("click " + Bench + "Benchtable/Food_1" + (7 + guest.DRINKTYPE).ToString("00"), path, "wait 0.5");
        for (int tap = 0; tap < collectTaps; tap++) TestPlayer.Run(path);
        TestPlayer.Run("wait 1.2");
    }

    public static int FirstGuest() => Array.FindIndex(Game._GuestsInGame, g => g != null);
}
