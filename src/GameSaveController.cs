/*
 * Persists part of GameData to a single binary file named gamedata under
 * Application.persistentDataPath, and restores it. GameDataSave fills a GameSavedata from the
 * static fields and serializes it with BinaryFormatter. GamedataRead deserializes the file through
 * GameSaveBinder, which admits only GameSavedata and a few collection and value types, then copies
 * every field back, restores energy for the elapsed time and recomputes TotalStarCount. When no
 * file exists, GamedataRead writes new-game defaults into GameData instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
[System.Serializable]
public class GameSaveController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Each call overwrites the file, because FileMode.Create truncates an existing one. Arrays and
	/// lists are assigned by reference, so the file holds their contents as they are when Serialize
	/// runs.
	/// </summary>
	public void GameDataSave(){
		string PersistentDataPath = Application.persistentDataPath;

		IFormatter formatter = new BinaryFormatter();
		Stream stream = new FileStream(PersistentDataPath +"/gamedata",FileMode.Create,FileAccess.Write);
		
		GameSavedata data = new GameSavedata();
		data.SoundFlag = GameData.SoundFlag;
		data.MusicFlag = GameData.MusicFlag;
		data.LastLevelIndex = GameData.LastLevelIndex;
		data.CashCount = GameData.CashCount;
		data.CoinCount = GameData.CoinCount;
		data.PowerCount = GameData.PowerCount;
		data.PowerTime = GameData.PowerTime;
		data.TotalStarCount = GameData.TotalStarCount;
		data.LevelStars = GameData.LevelStars;
		data.HaveStar = GameData.HaveStar;
		data.LanguageIndex = GameData.LanguageIndex;
		data.LockClickFlag = GameData.LockClickFlag;

		data.UpgradeRamenFlag = GameData.UpgradeRamenFlag;
		data.UpgradeDrinkFlag = GameData.UpgradeDrinkFlag ;
		data.UpgradeCustomerFlag = GameData.UpgradeCustomerFlag;
		data.ClaimRamenFlag = GameData.ClaimRamenFlag;
		data.ClaimDrinkFlag = GameData.ClaimDrinkFlag;
		data.ClaimCustomerFlag = GameData.ClaimCustomerFlag;

		data.UpgradeRamen = GameData.UpgradeRamen;
		data.UpgradeDrink = GameData.UpgradeDrink;
		data.UpgradeCustomer = GameData.UpgradeCustomer;

		data.TutorialText = GameData.TutorialText;

		data.AchievementCount = GameData.AchievementCount;
		data.UpgradeMatCount = GameData.UpgradeMatCount;
		data.MaterialUpgradeList = GameData.MaterialUpgradeList;
		data.KitchenUpgrade = GameData.KitchenUpgrade;
		
		formatter.Serialize(stream ,data);
		stream.Close();
	}
	public void GamedataRead(){
		string PersistentDataPath = Application.persistentDataPath;
		
		Debug.Log(PersistentDataPath);
		// Without a save file, the else branch below sets up a fresh game.
		if(File.Exists(PersistentDataPath + "/gamedata"))
		{
			IFormatter formatter = new BinaryFormatter();
			// The binder limits which types the stream may create. An unlisted type makes
			// Deserialize throw a SerializationException.
			formatter.Binder = new GameSaveBinder();
			// Read whole, so a file that fails to deserialize leaves no handle open.
			Stream stream = new MemoryStream(File.ReadAllBytes(PersistentDataPath + "/gamedata"));
			
			// Reassigning each field below replaces GameData's arrays and lists with the
			// deserialized instances.
			GameSavedata data = formatter.Deserialize(stream) as GameSavedata;
			
			GameData.SoundFlag = data.SoundFlag;
			GameData.MusicFlag = data.MusicFlag;
			GameData.LastLevelIndex = data.LastLevelIndex;
			GameData.CashCount = data.CashCount;
			GameData.CoinCount = data.CoinCount;
			GameData.PowerCount = data.PowerCount;
			GameData.PowerTime = data.PowerTime;
			GameData.TotalStarCount = data.TotalStarCount;
			GameData.LevelStars = data.LevelStars;
			GameData.HaveStar = data.HaveStar;
			GameData.LanguageIndex = data.LanguageIndex;
			GameData.LockClickFlag = data.LockClickFlag;


			GameData.UpgradeRamenFlag = data.UpgradeRamenFlag;
			GameData.UpgradeDrinkFlag = data.UpgradeDrinkFlag;
			GameData.UpgradeCustomerFlag = data.UpgradeCustomerFlag;
			GameData.ClaimRamenFlag = data.ClaimRamenFlag;
			GameData.ClaimDrinkFlag = data.ClaimDrinkFlag;
			GameData.ClaimCustomerFlag = data.ClaimCustomerFlag;

			GameData.UpgradeRamen = data.UpgradeRamen;
			GameData.UpgradeDrink = data.UpgradeDrink;
			GameData.UpgradeCustomer = data.UpgradeCustomer;


			GameData.TutorialText = data.TutorialText;

			GameData.AchievementCount = data.AchievementCount;
			GameData.UpgradeMatCount = data.UpgradeMatCount;
			GameData.MaterialUpgradeList = data.MaterialUpgradeList;
			GameData.KitchenUpgrade = data.KitchenUpgrade;
			
			stream.Close();


			// Clamps a negative stored count to 0 before the restore step adds points.
			if(GameData.PowerCount<0){
				GameData.PowerCount = 0;
			}
			if(GameData.PowerCount<24){
				
				// One energy point is restored per full 5 minutes since PowerTime. For example, 23
				// minutes adds 4 points, capped at 24, and moves PowerTime on by the 20 minutes they
				// used. If the clock moved backwards, the negative span adds nothing.
				TimeSpan time =  DateTime.Now.Subtract(GameData.PowerTime);
				int PowerMax = (int)(time.TotalMinutes/5);
				if(PowerMax>=0){
					GameData.PowerCount+=PowerMax;
					GameData.PowerTime = GameData.PowerTime.AddMinutes(PowerMax*5);
				}
				if(GameData.PowerCount>24){
					GameData.PowerCount = 24;
				}
				
				
			}
		
			// TotalStarCount is rebuilt from the levels below LastLevelIndex, not taken from the
			// file. For example, LastLevelIndex 3 sums LevelStars[0], [1] and [2].
			int T_num = 0;
			for(int i=0;i<GameData.LastLevelIndex;i++){
				T_num+=GameData.LevelStars[i];
			}
			GameData.TotalStarCount = T_num;
			
		}else{

			// New-game defaults: sound and music on, full energy from now, no stars, currency or
			// upgrades.
			GameData.SoundFlag = true;
			GameData.MusicFlag = true;
			// Starts at 1, so the star sum on later loads covers LevelStars[0] at least.
			GameData.LastLevelIndex = 1;
			GameData.CashCount = 0;
			GameData.CoinCount = 0;
			GameData.PowerCount = 24;
			GameData.PowerTime = DateTime.Now;
			GameData.TotalStarCount = 0;
			GameData.LevelStars = new int[180];
			for(int i=0;i<180;i++){
				GameData.LevelStars[i] = 0;
			}
			GameData.HaveStar= 0 ;
			GameData.LanguageIndex = 0;
			GameData.LockClickFlag  = false;

			GameData.UpgradeRamenFlag = new bool[82];
			GameData.UpgradeDrinkFlag = new bool[15];
			GameData.UpgradeCustomerFlag = new bool[8];

			GameData.ClaimRamenFlag = new bool[82];
			GameData.ClaimDrinkFlag = new bool[15];
			GameData.ClaimCustomerFlag = new bool[8];

			GameData.UpgradeRamen = new List<string>();
			GameData.UpgradeDrink = new string[15];
			GameData.UpgradeCustomer = new List<int>();
			GameData.TutorialText = new List<string>();
			GameData.AchievementCount = 0;
			GameData.UpgradeMatCount = 0;
			GameData.MaterialUpgradeList = new int[40];
			GameData.KitchenUpgrade = new int[7];
			for(int i=0;i<7;i++){
				GameData.KitchenUpgrade[i] =0;
			}
			// The drinks, the telephone and the kitchen start at level 1; the fortune cat and the
			// snack start at 0.
			GameData.KitchenUpgrade[(int)KITCHENUPGRADE.DrinkTea] = 1;
			GameData.KitchenUpgrade[(int)KITCHENUPGRADE.DrinkBeer] = 1;
			GameData.KitchenUpgrade[(int)KITCHENUPGRADE.DrinkWine] = 1;
			GameData.KitchenUpgrade[(int)KITCHENUPGRADE.Telephone] = 1;
			GameData.KitchenUpgrade[(int)KITCHENUPGRADE.Kitchen] = 1;
		}	
	}
}

/// <summary>
/// Resolves type names found in the save stream for the BinaryFormatter in GamedataRead.
/// </summary>
sealed class GameSaveBinder : SerializationBinder {
	public override Type BindToType(string assemblyName, string typeName){
		// GameSavedata is matched by full name alone, so its assembly name does not matter.
		if(typeName == typeof(GameSavedata).FullName){
			return typeof(GameSavedata);
		}
		// Type.GetType returns null for a name it cannot resolve, and null matches none of the
		// listed types.
		Type type = Type.GetType(typeName + ", " + assemblyName);
		if(type == typeof(List<string>) || type == typeof(List<int>) || type == typeof(string[])
		   || type == typeof(int[]) || type == typeof(bool[]) || type == typeof(DateTime)){
			return type;
		}
		// Any other type aborts the whole read, and GamedataRead does not catch the exception.
		throw new SerializationException("Unexpected type in save data: " + typeName);
	}
}
