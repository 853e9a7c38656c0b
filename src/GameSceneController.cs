/*
 * Runs one level of a ramen-cooking scene. Start reads the level number and kitchen upgrades from
 * GameData, picks the work bench, bowl, background, food, drink, snack and soup buttons, and binds
 * each button to a handler of this class by name. After a three-second intro, Update ticks a
 * one-second clock that spawns guests into four slots and counts the time down; when both the time
 * and the guests are gone, it closes the level. A dish grows in m_currentFoodList as food and soup
 * are clicked, and SearchRamenCompleteFlag matches it against the level's recipes after the soup
 * cooks. The public Give and Release methods then serve the dish and reset the bowl. Scores and
 * hearts reported in fill the star and heart bars, and tutorial panels open at fixed steps on
 * levels 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameSceneController: MonoBehaviour
{
	/// <summary>
	/// Yellow soup button at index 0 and red at index 1, found under the bench table in Start.
	/// ViewSoup gives them ButtonType 1 and 2, which OnSoupBtnClick reads to choose the soup.
	/// </summary>
	GameObject[] SoupBtn = new GameObject[2];
	/// <summary>
	/// Start replaces this with a 17-slot array filled from the bench's Food_1xx children. Slots 7
	/// to 9 are drinks, slot 16 holds the snack stack, and every other slot is a food.
	/// </summary>
	public GameObject[] FoodBtn;
	/// <summary>
	/// Bowl, its shadow and its lid are rebound by ViewBowlImage to the children of the bowl
	/// variant for this level, each time the bowl is set up or reset.
	/// </summary>
	public GameObject Bowl;
	public GameObject Bowl_Shadow;
	public GameObject Bowl_up;
	/// <summary>
	/// Clicking it runs OnBucketBtnClick, which empties the bowl and cancels any cooking.
	/// </summary>
	GameObject Bucket;
	GameObject Telephone;
	private GameObject WorkBench;

	public GameObject TopPanel,PausePanel,CompletePanel;
	
	public GameObject SoupInBowl;
	public GameObject TelephonePanel;
	
	/// <summary>
	/// Coins earned in this level, added up by SetCustomerScore and compared with the level's score
	/// number to fill the star bar.
	/// </summary>
	public int m_score;
	
	/// <summary>
	/// Incremented here for every guest spawned, and never decremented in this class. Spawning
	/// stops at 4, and Update closes the level only once this is at or below zero and the time is
	/// out.
	/// </summary>
	public int m_CustomerCount;
	
	/// <summary>
	/// Seconds left: 30 on level 1 and 70 otherwise. Update sets it to -1 after playing the closing
	/// animation so that the animation plays only once.
	/// </summary>
	int m_time;
	/// <summary>
	/// Hearts collected toward a full bar of 60; ViewCoinExp resets it when the bar fills.
	/// </summary>
	int m_totalheart;
	/// <summary>
	/// Stars reached so far, 0 to 3. It is passed to the complete panel and decides whether the
	/// next level unlocks.
	/// </summary>
	int m_getstars;
	/// <summary>
	/// Ramen ids served in this level. They are 1-based, so recipe lookups use
	/// GameData.NoodleInFoodList[id - 1].
	/// </summary>
	public int[] m_ramenList;
	/// <summary>
	/// Highest drink slot, 1 to 3, that ViewDrinkButton unlocked. A guest's drink number is drawn
	/// from 0 up to this value.
	/// </summary>
	public int m_DrinkCount;
	/// <summary>
	/// Sprite paths of the finished ramen, parallel to m_ramenList, so
	/// m_ramenName[m_RamenCompleteIndex] is the picture of the matched dish.
	/// </summary>
	string[] m_ramenName;
	/// <summary>
	/// Sprite shown when the cooked bowl matches no recipe.
	/// </summary>
	string m_ramenUnlike;
	/// <summary>
	/// Ingredient ids now in the bowl, including soup 301 (yellow) or 302 (red). Food clicks are
	/// refused when the id is already present, so this list holds each food at most once.
	/// </summary>
	List<int> m_currentFoodList = new List<int>();
	
	/// <summary>
	/// StartFlag gates the clock and spawning; pausing and tutorials clear it. CloseFlag makes the
	/// end-of-level sequence in Update run only once.
	/// </summary>
	public bool StartFlag, CloseFlag;
	/// <summary>
	/// True while soup is cooking. It blocks food and soup clicks, and a cleared value tells the
	/// pending progress coroutines and SearchRamenCompleteFlag that cooking was cancelled.
	/// </summary>
	public bool SoupBtnClickFlag;
	/// <summary>
	/// Cooking time in seconds. Start replaces it with the kitchen upgrade's m_GiveNow divided by
	/// 10, so a value of 16 gives 1.6 s.
	/// </summary>
	float m_soupWanTime = 1.6f;
	
	/// <summary>
	/// Time.time of the last clock tick. Start stores Time.deltaTime here, but SetStartFlag
	/// overwrites it before the clock first runs.
	/// </summary>
	public float m_deltaT;
	
	/// <summary>
	/// Set when cooking finishes, whether or not a recipe matched; it blocks further food until the
	/// bowl is served or dumped.
	/// </summary>
	public bool m_RamenCompleteFlag;
	/// <summary>
	/// Index into m_ramenList of the matched recipe, or -1 when none matched or the bowl was reset.
	/// </summary>
	public int m_RamenCompleteIndex = -1;
	
	public bool m_DrinkSelectedFlag;
	/// <summary>
	/// Selected drink as 1 to 3, which is the FoodBtn slot minus 6, or -1 when no drink is
	/// selected.
	/// </summary>
	public int m_DrinkSelectedIndex = -1;
	
	/// <summary>
	/// Copies the clicked snack's ClickFlag in OnFoodBtnClick.
	/// </summary>
	public bool m_SnackSelectedFlag;
	
	public GameObject Guest_Parent;
	/// <summary>
	/// False until the first guest exists. The first tick spawns that guest at once instead of
	/// waiting for the spawn interval.
	/// </summary>
	bool FirstGuestFlag;
	GameObject m_Guest;
	
	/// <summary>
	/// One bowl variant per 30 levels, chosen by (LevelIndex - 1) / 30. Level 45 uses index 1,
	/// which is Bowl_2.
	/// </summary>
	GameObject[] Bowl_InGame = new GameObject[6];
	/// <summary>
	/// Three bench variants. Start activates only WORKBENCH[kitchen level - 1].
	/// </summary>
	public GameObject[] WORKBENCH = new GameObject[3];
	
	public bool FullHeartFlag;
	
	/// <summary>
	/// Local positions of the four guest slots, from left to right. Spawning passes them through
	/// GameData.TransPosition, while the serving animations and the explain arrow use them as they
	/// are.
	/// </summary>
	Vector3[] GuestPosition = new Vector3[] {	new Vector3 (-180, -48, 0),new Vector3 (-48, -48, 0),new Vector3 (48, -48, 0),new Vector3 (180, -48, 0)
		                                      };
	
	/// <summary>
	/// Slot occupancy: GuestInGameFlag and _GuestsInGame are set here when a guest spawns in that
	/// slot. FullHeartAnim walks _GuestsInGame.
	/// </summary>
	public bool[] GuestInGameFlag = new bool[4];
	public GameObject[] _GuestsInGame = new GameObject[4];
	
	/// <summary>
	/// Time.time of the last spawn attempt, measured against the spawn interval in
	/// CustomerViewInGame.
	/// </summary>
	public float m_GuestTime;
	
	public GameObject G_RamenExplain;
	
	public GameObject SnackBuyPan;
	/// <summary>
	/// Slot of the guest whose recipe G_RamenExplain is showing, so a second click on the same
	/// guest closes it.
	/// </summary>
	int G_GuestIndex;
	
	public Text TargetCoinTxt;
	
	public GameObject TutorialPanel;
	
	public bool TutorialFlag;
	/// <summary>
	/// The first guest spawned. The level 1 and level 2 tutorial steps point at it.
	/// </summary>
	GameObject tutorialGuest;
	/// <summary>
	/// The top snack image, which is the only one given a FoodBtnScript. GiveSnackToGuestAnim
	/// copies it for the flying snack.
	/// </summary>
	public GameObject tutorialSnackBtn;
	
	/// <summary>
	/// Snacks left in the stack, up to 3. At 0, ViewSnack turns the button into a refill button.
	/// </summary>
	public int SnackCount = 3;
	/// <summary>
	/// Refills bought in this level; each one raises the next price in AddSnackBUY by 40.
	/// </summary>
	int snackBuyCount;

	public bool CloseMissionFlag;

	// Use this for initialization
	void Start ()
	{
		// The steps below depend on their order. The bench must be chosen before the bucket,
		// telephone, bowls, food and soup buttons are looked up under it. FoodBtn must be resized
		// to 17 before ViewFoodBtn fills it.
		TutorialFlag = false;
		FullHeartFlag = false;
		SoupBtnClickFlag = false;
		// Background music on the parent object follows the music setting; it is enabled or
		// disabled before Play is called.
		transform.parent.GetComponent<AudioSource>().enabled = GameData.MusicFlag;
		transform.parent.GetComponent<AudioSource> ().Play ();
		
		PausePanel.SetActive (false);
		CompletePanel.SetActive (false);
		CompletePanel.GetComponent<Animator> ().enabled = false;
		G_RamenExplain.SetActive(false);
		SnackBuyPan.SetActive (false);
		TutorialPanel.SetActive (false);

		viewBackGroundIMG ();

		// Goal text. For a level score number of 100 it shows (int)(32.63 + 1) = 33 Coins. The
		// same factor is the first-star threshold in GetStar, so reaching this goal also fills the
		// bar to the first star.
		TargetCoinTxt.text = ((int)(GameData.LevelScoreNumber [GameData.LevelIndex - 1] * 0.3263f + 1.0f)).ToString () + " Coins";
		
		FoodBtn = new GameObject[17];

		// Guest prefab, instantiated for every guest in CustomerViewInGame.
		m_Guest = Resources.Load("Prefabs/Guest") as GameObject;
		
		m_score = 0;
		m_totalheart = 0;
		m_getstars = 0;
		m_CustomerCount = 0;
		
		CloseFlag = false;
		StartFlag = false;

		// Level 1 gets a 30-second clock, and every other level gets 70 seconds.
		if (GameData.LevelIndex == 1) {
			m_time = 30;
		} else {
			m_time = 70;
		}
				
		m_deltaT = Time.deltaTime;
		
		m_ramenList = GameData.LevelNoodleviewList [GameData.LevelIndex - 1];
		m_ramenName = new string[m_ramenList.Length];
		// Every level uses the picture group of its first ramen for the bowl that matches no
		// recipe.
		m_ramenUnlike = "Image/Addresources/public_ramen/rslm" + RamenIMGNum (m_ramenList[0]).ToString () + "_10000";

		for (int i = 0; i<m_ramenList.Length; i++) {
			int n = m_ramenList [i];
			// Builds the path from the picture group and the ramen id. Ramen 15 falls in group 2,
			// giving "rslm2_10" followed by GameData.NumberToString(15).
			m_ramenName [i] = "Image/Addresources/public_ramen/rslm" + RamenIMGNum (n).ToString () + "_10" + GameData.NumberToString (n);
		}

		Hearts = TopPanel.transform.Find ("GameHeart").gameObject;
		Hearts.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0.0f;

		// Handlers such as OnPauseGame are reached only through these FunctionName strings and are
		// never called directly in this class. Renaming a handler means changing its string too.
		pauseBtn = TopPanel.transform.Find ("pauseBtn").gameObject;
		if (pauseBtn.GetComponent<ButtonScript> () == null) {
			pauseBtn.AddComponent<ButtonScript> ();
		}
		pauseBtn.GetComponent<ButtonScript> ().Parent = gameObject;
		pauseBtn.GetComponent<ButtonScript> ().FunctionName = "OnPauseGame";

		LevelScore = TopPanel.transform.Find ("Score").Find ("scoreIMG").gameObject;
		LevelNum = TopPanel.transform.Find ("Level_num").gameObject;
		// The level number is drawn as a child built from digit sprites, reset to unit scale at
		// the parent's centre.
		GameObject _chil = GameData.NumberSprite (GameData.S_N_level_num, GameData.LevelIndex.ToString ());
		_chil.transform.SetParent (LevelNum.transform);
		_chil.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		_chil.GetComponent<RectTransform> ().localPosition = Vector3.zero;
		TimeNum = TopPanel.transform.Find ("time_num").gameObject;
		StarScore = TopPanel.transform.Find ("star_score").gameObject;
		StarScore.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0.0f;

		// Every star starts in its idle state. GetStar later plays GetStarAnim on each star as its
		// threshold is crossed.
		for (int i = 0; i<3; i++) {
			GetStars [i] = StarScore.transform.Find ("Star_" + (i + 1).ToString ()).gameObject;
			if (GetStars [i].GetComponent<Animator> () == null) {
				GetStars [i].AddComponent<Animator>();
			}
			GetStars [i].GetComponent<Animator> ().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController> ("Anim/Star_1");
			GetStars [i].GetComponent<Animator> ().Play ("GetStarNormal");
		}

		ViewCoinExp ();

		// Kitchen level 1 to 3 selects WORKBENCH[nn - 1]. The soup time is then read from upgrade
		// entry nn of the kitchen list.
		int nn = GameData.KitchenUpgrade[(int)KITCHENUPGRADE.Kitchen];
		for (int i = 0; i<3; i++) {
			WORKBENCH[i].SetActive(false);
		}
		WorkBench = WORKBENCH[nn-1];
		WorkBench.SetActive(true);

		m_soupWanTime = GameData.KitUpgradeList[(int)KITCHENUPGRADE.Kitchen][nn].m_GiveNow / 10.0f;

		Bucket = WorkBench.transform.Find ("Bucket").gameObject;
		if (Bucket.GetComponent<ButtonScript> () == null) {
			Bucket.AddComponent<ButtonScript>();
		}
		Bucket.GetComponent<ButtonScript> ().Parent = gameObject;
		Bucket.GetComponent<ButtonScript> ().FunctionName = "OnBucketBtnClick";

		Telephone = WorkBench.transform.Find ("market_phone").gameObject;
		ViewTelephoneIMG ();
		if (Telephone.GetComponent<ButtonScript> () == null) {
			Telephone.AddComponent<ButtonScript>();
		}
		Telephone.GetComponent<ButtonScript> ().Parent = gameObject;
		Telephone.GetComponent<ButtonScript> ().FunctionName = "OnTelephoneBtnClick";		
		
		// All six bowl variants are hidden first, so ViewBowlImage can show only the one for this
		// level.
		for (int i = 0; i<6; i++) {
			Bowl_InGame[i] = WorkBench.transform.Find("Bowl_"+(i+1).ToString()).gameObject;
			Bowl_InGame[i].SetActive(false);
		}
		ViewBowlImage ();

		ViewFoodBtn ();
		
		SoupBtn[0] = WorkBench.transform.Find ("Benchtable").Find ("soup_yellow").gameObject;
		SoupBtn[1] = WorkBench.transform.Find ("Benchtable").Find ("soup_red").gameObject;
		// Must follow the soup button lookup above and needs m_ramenList, because viewSoup decides
		// which soups the level's recipes use.
		viewSoup ();
		
		ViewNumber (TimeNum, GameData.S_N_time_num, TimeToString (m_time));
		
		// Same formula as the goal text above, repeated for the goal panel.
		int targetScore = (int)(GameData.LevelScoreNumber [GameData.LevelIndex - 1] * 0.3263f + 1.0f);

		GoalPanel.transform.GetChild (0).GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Image/Addresources/game_1/goal_" + GameData.LangFileName);
		GoalPanel.transform.GetChild (1).GetComponent<Text> ().text = GameData.LanguageYindao [GameData.LanguageIndex] [(int)ResIndex.ResAim].RESAIM [0];
		GoalPanel.transform.GetChild (2).GetComponent<Text> ().text = targetScore.ToString () + GameData.LanguageYindao [GameData.LanguageIndex] [(int)ResIndex.ResAim].RESAIM [1];

	
		GetComponent<Animator> ().Play ("GameStartAnim");
		// The clock and spawning wait until SetStartFlag runs three seconds later, after the intro
		// animation.
		Invoke ("SetStartFlag", 3);

		// Level 1 always plays the tutorial. CustomerViewInGame reads this flag when the first
		// guest arrives.
		if (GameData.LevelIndex == 1) {
			TutorialFlag = true;
		}
		
	}

	public GameObject GoalPanel;
	/// <summary>
	/// Background by level band of 30. Levels 31 to 60 use sprite 0 of the sliced game_bg_2 sheet,
	/// and levels above 120 use its sprite 1.
	/// </summary>
	private void viewBackGroundIMG(){
		GameObject images = transform.Find ("Guest_Bg").Find ("Bg").gameObject;
		if (images == null) {
			return;
		}

		if (GameData.LevelIndex <= 30) {
			images.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Image/game_bg_1");
		} else if (GameData.LevelIndex <= 60) {
			images.GetComponent<Image> ().sprite = Resources.LoadAll<Sprite> ("Image/game_bg_2") [0];
		} else if (GameData.LevelIndex <= 90) {
			images.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Image/game_bg_3");
		} else if (GameData.LevelIndex <= 120) {
			images.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Image/game_bg_4");
		} else {
			images.GetComponent<Image> ().sprite = Resources.LoadAll<Sprite> ("Image/game_bg_2") [1];
		}

	}
	
	private void ViewFoodBtn ()
	{
		// The food set changes every 15 levels, so level 16 uses FoodOnWorkBench[1]. Each entry
		// holds the food id in x and its 1-based slot on the bench in y.
		int fInde = (GameData.LevelIndex - 1) / 15;
		List<Vector2> _find = GameData.FoodOnWorkBench [fInde];
		for (int i = 0; i<17; i++) {
			string name_s = "Food_1" + GameData.NumberToString (i + 1);
			FoodBtn [i] = WorkBench.transform.Find ("Benchtable").Find (name_s).gameObject;
			// Looks up slot i + 1 because the y values in FoodOnWorkBench are 1-based.
			int n = FoodBtnPosNumber (_find, i + 1);
			if (n != -1) {
				string s_name = "food_btn_" + ((int)_find [n].x).ToString ();
				FoodBtn [i].GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_publicfoodbtn, s_name);
				if (FoodBtn [i].GetComponent<Button> () == null) {
					FoodBtn [i].AddComponent<Button> ();
				}
				if (FoodBtn [i].GetComponent<FoodBtnScript> () == null) {
					FoodBtn [i].AddComponent<FoodBtnScript> ();
				}
				FoodBtnScript _Script = FoodBtn [i].GetComponent<FoodBtnScript> ();
				_Script._Parent = gameObject;
				_Script._FunctionName = "OnFoodBtnClick";	
				_Script.FoodName = (int)_find [n].x;	
				_Script._Index = i;	

				// Starting stock is 15 for slot 0 and 10 for every other slot, the same amounts
				// the telephone restocks.
				if (i == 0) {
					_Script.FoodCount = 15;
				} else {
					_Script.FoodCount = 10;
				}
				_Script._Index = i;
				// Slot 7 to 9 and slot 16 types are set here only when the level lists food for
				// them; ViewDrinkButton and ViewSnack then rebuild those slots anyway.
				if(i == 7 || i == 8 || i == 9){
					_Script.FoodType = "Drink";
				}else if(i == 16){
					_Script.FoodType = "Snack";
				}else{
					_Script.FoodType = "Food";
				}
			} else {
				// Empty drink and snack slots keep their images, because ViewSnack and
				// ViewDrinkButton below draw them. Other empty slots are made fully transparent.
				if(i == 7 || i == 8 || i == 9 || i == 16){
					continue;
				}
				FoodBtn [i].GetComponent<Image> ().sprite = null;
				FoodBtn[i].GetComponent<Image>().color = new Color(1,1,1,0);
			}
		}

		// Must run after the loop, because both methods overwrite slots 7 to 9 and 16 that the
		// loop may have touched.
		ViewSnack ();
		ViewDrinkButton ();
	}
	
	private void ViewDrinkButton(){
	
		// Every drink slot starts with the lock image. Unlocked drinks then replace it from level
		// 2 on.
		string lookPath = "Image/Addresources/game_1/gameLock";
		for (int i = 0; i<3; i++) {
			FoodBtn [7 + i].GetComponent<Image> ().sprite = Resources.Load<Sprite> (lookPath);
			FoodBtn[7+i].GetComponent<Image>().SetNativeSize();
			FoodBtn[7+i].transform.localScale = new Vector3(1,1,1);
		}
		if (GameData.LevelIndex >= 2) {
			// Tea needs only its upgrade. Beer and wine also need LastLevelIndex to reach the
			// m_needLevel of their upgrade entry n - 1.
			if (GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkTea] > 0) {
				string s_name = "drink_201" + GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkTea].ToString ();
				FoodBtn [7].GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_publicdrink, s_name);
				FoodBtn[7].GetComponent<Image>().SetNativeSize();
				if (FoodBtn [7].GetComponent<FoodBtnScript> () == null) {
					FoodBtn [7].AddComponent<FoodBtnScript> ();
				}
				FoodBtnScript _Script = FoodBtn [7].GetComponent<FoodBtnScript> ();
				_Script._Parent = gameObject;
				_Script._FunctionName = "OnFoodBtnClick";	
				_Script.FoodName = 1;	
				_Script._Index = 7;	
				_Script.FoodType = "Drink";
				_Script.FoodCount = 10;
				// m_DrinkCount ends at the last unlocked slot checked, so with tea and wine
				// unlocked and beer locked it is 3.
				m_DrinkCount = 1;
			}
	
			if (GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkBeer] > 0) {
				int n = GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkBeer];
				if (GameData.LastLevelIndex >= GameData.KitUpgradeList [(int)KITCHENUPGRADE.DrinkBeer] [n - 1].m_needLevel) {
					string s_name = "drink_202" + GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkBeer].ToString ();
					FoodBtn [8].GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_publicdrink, s_name);
					FoodBtn [8].GetComponent<Image> ().SetNativeSize ();
					if (FoodBtn [8].GetComponent<FoodBtnScript> () == null) {
						FoodBtn [8].AddComponent<FoodBtnScript> ();
					}
					FoodBtnScript _Script = FoodBtn [8].GetComponent<FoodBtnScript> ();
					_Script._Parent = gameObject;
					_Script._FunctionName = "OnFoodBtnClick";	
					_Script.FoodName = 2;	
					_Script._Index = 8;	
					_Script.FoodType = "Drink";
					_Script.FoodCount = 10;
					m_DrinkCount = 2;
				}
			}
	
			if (GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkWine] > 0) {
				int n = GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkWine];
				if (GameData.LastLevelIndex >= GameData.KitUpgradeList [(int)KITCHENUPGRADE.DrinkWine] [n - 1].m_needLevel) {
					string s_name = "drink_203" + GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkWine].ToString ();
					FoodBtn [9].GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_publicdrink, s_name);
					FoodBtn [9].GetComponent<Image> ().SetNativeSize ();
					if (FoodBtn [9].GetComponent<FoodBtnScript> () == null) {
						FoodBtn [9].AddComponent<FoodBtnScript> ();
					}
					FoodBtnScript _Script = FoodBtn [9].GetComponent<FoodBtnScript> ();
					_Script._Parent = gameObject;
					_Script._FunctionName = "OnFoodBtnClick";	
					_Script.FoodName = 3;	
					_Script._Index = 9;	
					_Script.FoodType = "Drink";
					_Script.FoodCount = 10;
					m_DrinkCount = 3;
				}
			}
		}
	
	}
	
	private void ViewSnack ()
	{
		// Three states. With no snack upgrade the slot shows a lock. With an empty stack it shows
		// a refill button that opens the buy panel. Otherwise it shows SnackCount snack images.
		if (GameData.KitchenUpgrade [(int)KITCHENUPGRADE.Snack] > 0) {
			if (SnackCount <= 0) {
				FoodBtn [16].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Image/Addresources/game_1/addSnackGameBtn");
				FoodBtn [16].GetComponent<Image> ().SetNativeSize ();
				FoodBtn [16].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
				int len = FoodBtn [16].transform.childCount;
				for (int i = 0; i<len; i++) {
					FoodBtn [16].transform.GetChild (i).gameObject.SetActive (false);
				}
				if (FoodBtn [16].GetComponent<ButtonScript> () == null) {
					FoodBtn [16].AddComponent<ButtonScript> ();
				}
				FoodBtn [16].GetComponent<ButtonScript> ().Parent = gameObject;
				FoodBtn [16].GetComponent<ButtonScript> ().FunctionName = "AddSnackBtnClick";
			} else {

				// The intro animation plays only on a full stack of 3; after a snack is taken the
				// animator is turned off.
				if (SnackCount == 3) {
					FoodBtn [16].GetComponent<Animator> ().enabled = true;
					FoodBtn [16].GetComponent<Animator> ().Play("SnackInit");
				} else {
					FoodBtn [16].GetComponent<Animator> ().enabled = false;
				}

				GameObject[] SnackIMG = new GameObject[3];
				FoodBtn [16].GetComponent<Image> ().sprite = null;
				FoodBtn [16].GetComponent<Image> ().color = new Color (1, 1, 1, 0);
				int len = FoodBtn [16].transform.childCount;
				for (int i = 0; i<len; i++) {
					FoodBtn [16].transform.GetChild (i).gameObject.SetActive (false);
				}
				if (FoodBtn [16].GetComponent<ButtonScript> () != null) {
					Destroy (FoodBtn [16].GetComponent<ButtonScript> ());
				}
				// All three images are reset and stripped of FoodBtnScript, so only the top one is
				// clickable after this.
				for (int i = 0; i<3; i++) {
					SnackIMG [i] = FoodBtn [16].transform.GetChild (i).gameObject;
					SnackIMG [i].GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_gamefood, "snack_0" + GameData.KitchenUpgrade [(int)KITCHENUPGRADE.Snack].ToString ());
					SnackIMG [i].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
					SnackIMG [i].GetComponent<Image> ().SetNativeSize ();
					if (SnackIMG [i].GetComponent<FoodBtnScript> () != null) {
						Destroy (SnackIMG [i].GetComponent<FoodBtnScript> ());
					}
					SnackIMG [i].SetActive (false);
				}
				// With SnackCount 2, children 0 and 1 are shown and child 1 becomes the clickable
				// one, so snacks are taken from the top.
				for (int i = 0; i<SnackCount; i++) {
					SnackIMG [i].SetActive (true);
				}	
				if (SnackIMG [SnackCount - 1].GetComponent<FoodBtnScript> () == null) {
					SnackIMG [SnackCount - 1].AddComponent<FoodBtnScript> ();
				}
				SnackIMG [SnackCount - 1].GetComponent<FoodBtnScript> ()._Parent = gameObject;
				SnackIMG [SnackCount - 1].GetComponent<FoodBtnScript> ()._FunctionName = "OnFoodBtnClick";
				SnackIMG [SnackCount - 1].GetComponent<FoodBtnScript> ().FoodType = "Snack";
				SnackIMG [SnackCount - 1].GetComponent<FoodBtnScript> ()._Index = SnackCount - 1;
				SnackIMG [SnackCount - 1].GetComponent<FoodBtnScript> ().ClickFlag = false;
				tutorialSnackBtn = SnackIMG [SnackCount - 1];
			}
		} else {
			int len = FoodBtn [16].transform.childCount;
			for (int i = 0; i<len; i++) {
				FoodBtn [16].transform.GetChild (i).gameObject.SetActive (false);
			}
			FoodBtn [16].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Image/Addresources/game_1/gameLock");
			FoodBtn [16].GetComponent<Image> ().SetNativeSize ();
			FoodBtn [16].GetComponent<Image> ().color = new Color (1, 1, 1, 1);
			if (FoodBtn [16].GetComponent<ButtonScript> () != null) {
				Destroy (FoodBtn [16].GetComponent<ButtonScript> ());
			}
		}
	}

	private void AddSnackBtnClick(){
		// Buttons are rebound each time the panel opens, and the refill label follows the current
		// language.
		SnackBuyPan.SetActive (true);
		GameObject CloseBtn = SnackBuyPan.transform.Find ("CloseBtn").gameObject;
		if (CloseBtn.GetComponent<ButtonScript> () == null) {
			CloseBtn.AddComponent<ButtonScript> ();
		}
		CloseBtn.GetComponent<ButtonScript> ().Parent = gameObject;
		CloseBtn.GetComponent<ButtonScript> ().FunctionName = "AddSnackClose";
		
		GameObject BuysnackBtn = SnackBuyPan.transform.Find ("BuysnackBtn").gameObject;
		BuysnackBtn.transform.Find("Refill").GetComponent<Text>().text = GameData.LanguageYindao [GameData.LanguageIndex] [(int)ResIndex.ResRefill].RESREFILL;
		if (BuysnackBtn.GetComponent<ButtonScript> () == null) {
			BuysnackBtn.AddComponent<ButtonScript> ();
		}
		BuysnackBtn.GetComponent<ButtonScript> ().Parent = gameObject;
		BuysnackBtn.GetComponent<ButtonScript> ().FunctionName = "AddSnackBUY";
			
	}
	
	private void AddSnackClose(){
		SnackBuyPan.SetActive (false);
	}
	
	private void AddSnackBUY(){
		// The price grows by 40 per refill bought: 20, then 60, then 100. With too little cash the
		// method returns and the panel stays open.
		int price = 20 + 40 * snackBuyCount;
		if (GameData.CashCount < price) {
			return;
		}
		GameData.CashCount -= price;
		snackBuyCount++;
		// A purchase fills the stack back to 3. ViewSnack then swaps the refill button for the
		// snack images.
		SnackCount = 3;
		ViewSnack ();
		SnackBuyPan.SetActive (false);
	}

	public void ViewBowlImage ()
	{
		// Variant index, for example level 45 → 1, so Bowl_2 is used. Level 1 to 30 → 0, and these
		// levels load "kw" and "kw_up" without a number.
		int nn = (GameData.LevelIndex - 1) / 30;

		Bowl_InGame [nn].SetActive (true);
		Bowl = Bowl_InGame [nn].transform.Find ("kw_bowl").gameObject;
		Bowl_Shadow = Bowl_InGame [nn].transform.Find ("kw_shadow").gameObject;
		Bowl_up = Bowl_InGame [nn].transform.Find ("kw_bowl_up").gameObject;
		SoupInBowl = Bowl_InGame [nn].transform.Find ("soup_anim").gameObject;
		if (SoupInBowl.GetComponent<AudioSource> () == null) {
			SoupInBowl.AddComponent<AudioSource> ();
		}
		AudioSource _Source = SoupInBowl.GetComponent<AudioSource> ();
		_Source.rolloffMode = AudioRolloffMode.Custom;
		_Source.spread = 360;
		// Custom rolloff with full spread and a large max distance, so the soup sounds play the
		// same wherever the listener is.
		_Source.maxDistance = 60f * 60f;
		SoupInBowl.GetComponent<AudioSource>().enabled = GameData.SoundFlag;

		// The cooking bar and the soup layer stay hidden until OnSoupBtnClick shows them.
		Bowl_InGame [nn].transform.Find ("Progressbar").gameObject.SetActive (false);
		
		SoupInBowl.SetActive (false);

		var tmpS1 = "Image/Addresources/game_1/";		
		var tmpS3 = "Image/Addresources/game_1/";		
		if (GameData.LevelIndex <= 30) {
			tmpS1 += "kw";
			tmpS3 += "kw_up";
		} else {
			tmpS1 = tmpS1 + "kw" + (nn + 1).ToString ();
			tmpS3 = tmpS3 + "kw_up" + (nn + 1).ToString ();
		}
		Bowl.GetComponent<Image> ().sprite = Resources.Load<Sprite> (tmpS1);
		Bowl.GetComponent<Image> ().SetNativeSize ();
		Bowl_up.GetComponent<Image> ().sprite = Resources.Load<Sprite> (tmpS3);
		Bowl_up.GetComponent<Image> ().SetNativeSize ();
		// Called after every serve and every dump as well as in Start, so this also brings back
		// the empty-bowl sprites and the lid hidden when ramen is completed.
		BowlUpVisible (true);

		Bowl_InGame [nn].GetComponent<Animator> ().Play ("bowl_Init");
	}
	
	private void SetStartFlag ()
	{
		// Resetting m_deltaT to now makes the first tick, and so the first guest, come one second
		// after the intro.
		StartFlag = true;
		
		m_deltaT = Time.time;
	}
	
	private void viewSoup ()
	{
		// Flag 1 shows only yellow, 2 only red, 3 both and 0 neither.
		int flag = searchSoupFlag ();
		if (flag == 0) {
			SoupBtn [0].SetActive (false);
			SoupBtn [1].SetActive (false);
		} else if (flag == 1) {
			SoupBtn [0].SetActive (true);
			SoupBtn [1].SetActive (false);
		} else if (flag == 2) {
			SoupBtn [0].SetActive (false);
			SoupBtn [1].SetActive (true);
		} else if (flag == 3) {
			SoupBtn [0].SetActive (true);
			SoupBtn [1].SetActive (true);
		}
	
		// Both buttons are bound even when hidden. ButtonType 1 means yellow and 2 means red.
		for (int i = 0; i<2; i++) {
			if (SoupBtn [i].GetComponent<ButtonScript> () == null) {
				SoupBtn [i].AddComponent<ButtonScript> ();
			}
			ButtonScript _Script = SoupBtn [i].GetComponent<ButtonScript> ();
			_Script.Parent = gameObject;
			_Script.FunctionName = "OnSoupBtnClick";
			_Script.ButtonType = i + 1;
		}
	}
	
	private int searchSoupFlag ()
	{
	
		// Combines the soup of each recipe, which is its last ingredient: 301 sets yellow and 302
		// red. Recipes ending in 301 and then 302 give 1 and then 3. Each recipe needs at least
		// one ingredient for the n - 1 lookup.
		int flag = 0;	
		for (int i = 0; i<m_ramenList.Length; i++) {
			int n = GameData.NoodleInFoodList [m_ramenList [i] - 1].Count;
			int m = GameData.NoodleInFoodList [m_ramenList [i] - 1] [n - 1];
			if (m == 301) {//yellow
				if (flag == 0) {
					flag = 1;
				} else if (flag == 2) {
					flag = 3;
				} else if (flag != 3) {
					flag = 1;
				}
			} else if (m == 302) {//red
				if (flag == 0) {
					flag = 2;
				} else if (flag == 1) {
					flag = 3;					
				} else if (flag != 3) {
					flag = 2;
				}
			}
		
		}
		return flag;
	}
	
	private int RamenIMGNum (int number)
	{
		// Maps a ramen id to its picture group by upper bounds: 1 to 12 → 1, 13 to 26 → 2, up to
		// 82 → 6. Ids above 82 give 0.
		List<int> DefinIMGRange = new List<int> ();
		DefinIMGRange.Add (12);
		DefinIMGRange.Add (26);
		DefinIMGRange.Add (40);
		DefinIMGRange.Add (54);
		DefinIMGRange.Add (68);
		DefinIMGRange.Add (82);
		
		List<int> range = DefinIMGRange;
		for (int i = 0; i<range.Count; i++) {
			if (number <= range [i]) {
				return i + 1;
			}
		}

		return 0;
	}
	
	private int FoodBtnPosNumber (List<Vector2> _find, int index)
	{
		// Returns the first entry whose y equals the 1-based bench slot, or -1 when no food uses
		// that slot.
		for (int i = 0; i<_find.Count; i++) {
			int n = (int)_find [i].y;
			if (n == index) {
				return i;
			}
		}
		return -1;
	}
	
	GameObject TimeNum, StarScore, pauseBtn;
	// Update is called once per frame
	void Update ()
	{
		// Escape saves progress and leaves for the level select scene, whatever state the game is
		// in.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GameSave();
			Application.LoadLevel ("LevelScene");
		}

		if(StartFlag){
			// A tick fires once at least one second has passed. m_deltaT is reset to the tick
			// time, so the fraction over one second is dropped rather than carried.
			float deltaT = Time.time - m_deltaT;

			if(deltaT >= 1){
				// The spawn check runs before the decrement, so a guest can still appear on the
				// last tick.
				CustomerViewInGame();
				m_deltaT = Time.time;
				--m_time;
				if(m_time <= 0){
					StartFlag = false;
				}
				ViewNumber(TimeNum, GameData.S_N_time_num, TimeToString(m_time));
			}
		}

		// Runs once: after the closing animation m_time becomes -1, and TimeToString shows it as
		// 0.
		if (m_time == 0) {
			GetComponent<Animator>().Play("GameCloseAnim");
			CloseMissionFlag = true;
			m_time = -1;
		}
		
		// The level ends only when time is out and no guest remains. The next level unlocks only
		// with at least one star on the latest unlocked level. CloseGame waits one more second.
		if (m_CustomerCount <= 0 && m_time <= 0 && CloseFlag == false) {
			StartFlag = false;
			CloseFlag = true;
			if (m_getstars > 0 && GameData.LevelIndex == GameData.LastLevelIndex) {

				GameData.LastLevelIndex += 1;
			}
			Invoke ("CloseGame", 1);
		}
		
		// Level 1 only: while the clock is stopped and no panel is open, the first guest is
		// prompted to run its tutorial step unless its TutFlag is already set.
		if (GameData.LevelIndex == 1 && !StartFlag) {
			if (tutorialGuest == null) {
				return;
			}
			if (TutorialFlag && !TutorialPanel.activeSelf && !tutorialGuest.GetComponent<GuestController>().TutFlag) {
				tutorialGuest.GetComponent<GuestController>().Tutorial();
			}
		}
		
	}

	void CloseGame()
	{
		CompletePanel.SetActive(true);
		// Which AdShowRequest_Unity arguments are used depends on SDKManager.cpsShow; OnPauseGame
		// uses the same choice.
		if(!SDKManager.cpsShow )
		{
			SDKManager.GetInstance().AdShowRequest_Unity(2, 1,string.Empty);
		}else{
			SDKManager.GetInstance().AdShowRequest_Unity(4, 101,string.Empty);
		}
		// The complete panel is given the final star count and coins.
		CompletePanel.GetComponent<CompletePanelController>().InitCompleteDlg(m_getstars, m_score);

		// Removes each level 1 tutorial key from GameData.TutorialText when GameData.TutorialFlag
		// reports it.
		if (GameData.TutorialFlag ("FirstPerson")) {
			GameData.TutorialText.Remove ("FirstPerson");
		}
		if (GameData.TutorialFlag ("FirstFood")) {
			GameData.TutorialText.Remove ("FirstFood");
		}
		if (GameData.TutorialFlag ("SecondFood")) {
			GameData.TutorialText.Remove ("SecondFood");
		}
		if (GameData.TutorialFlag ("CompleteFood")) {
			GameData.TutorialText.Remove ("CompleteFood");
		}
		if (GameData.TutorialFlag ("SoupFood")) {
			GameData.TutorialText.Remove ("SoupFood");
		}
		if (GameData.TutorialFlag ("SendGuestDrink")) {
			GameData.TutorialText.Remove ("SendGuestDrink");
		}
		if (GameData.TutorialFlag ("GetCoin")) {
			GameData.TutorialText.Remove ("GetCoin");
		}
		
		if (GameData.TutorialFlag ("FirstRamenView")) {
			GameData.TutorialText.Remove ("FirstRamenView");
		}
	}
	
	//get all GuestCount
	int GuestNumberInGame ()
	{
		// Counts the guest types whose AppearLevel is at or below this level. Callers draw
		// Random.Range(0, 9) % count + 1, so with 3 types the draws 0 to 8 give types 1 to 3.
		int Count = 0;
		int nn = GameData.GuestList.Count;
		for (int i = 0; i<nn; i++) {
			if (GameData.GuestList [i].AppearLevel <= GameData.LevelIndex) {
				Count++;
			}else{
				continue;
			}
		}
		return Count;
	}

	private void CustomerViewInGame ()
	{
		// The first call spawns the first guest in slot 2 without waiting. On level 1 with the
		// tutorial on, it stops the clock, resets the time to 30 and opens the FirstPerson step.
		if (FirstGuestFlag == false) {
			if (GameData.LevelIndex == 1 && TutorialFlag) {
				StartFlag = false;
				m_time = 30;
				ViewNumber (TimeNum, GameData.S_N_time_num, TimeToString (m_time));

				TutorialPanel.SetActive (true);
				TutorialPanel.GetComponent<TutorialController> ().TutName = "FirstPerson";
				TutorialPanel.GetComponent<TutorialController> ().TUTBUTTON = null;
				TutorialPanel.GetComponent<TutorialController> ().METHODBTNSCRIPT = null;
				TutorialPanel.GetComponent<TutorialController> ().InitTutorialPanel ();
			}
	
			GameObject guest = Instantiate (m_Guest);
			guest.transform.SetParent (Guest_Parent.transform);
			// The first guest always takes slot 2, at (48, -48).
			int tmp = 2;
			int GuestNumber = UnityEngine.Random.Range (0, 9) % GuestNumberInGame () + 1;
			guest.GetComponent<RectTransform> ().localPosition = GameData.TransPosition(GuestPosition [tmp]);
			guest.GetComponent<RectTransform> ().localScale = new Vector3 (0.9f, 0.9f, 0.9f);
			// The ramen is drawn by Random.Range(0, 82) modulo the recipe count, and the drink
			// number by Random.Range(0, 9) modulo (m_DrinkCount + 1). With m_DrinkCount 2 the
			// drink number is 0, 1 or 2.
			int nn = UnityEngine.Random.Range (0, 82) % m_ramenList.Length;
			int D_number = UnityEngine.Random.Range (0, 9) % (m_DrinkCount + 1);
			// Level 2 forces guest type 1 with drink 1, stops the clock and points the FirstDrink
			// step at the tea button.
			if(GameData.LevelIndex == 2){
				StartFlag = false;
				D_number = 1;
				GuestNumber = 1;
				TutorialFlag = true;
				
				TutorialPanel.SetActive(true);
				TutorialPanel.GetComponent<TutorialController>().TutName = "FirstDrink";
				TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = FoodBtn[7];
				TutorialPanel.GetComponent<TutorialController>().METHODFDSCRIPT = FoodBtn[7].GetComponent<FoodBtnScript>();
				TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
			}
			guest.GetComponent<GuestController>()._Parent = gameObject;
			guest.GetComponent<GuestController>().InitCustomer (GuestNumber, m_ramenList[nn], D_number, tmp);
			GuestInGameFlag [tmp] = true;

			FirstGuestFlag = true;
			_GuestsInGame [tmp] = guest;
			// While a tutorial runs, the spawn timer is not restarted here.
			if (!TutorialFlag) {
				m_GuestTime = Time.time;
			}
			m_CustomerCount += 1;
			tutorialGuest = guest;
		} else {
			float _deltaT = Time.time - m_GuestTime;
			//间隔时间
			float intervalTime = 7 - GameData.LevelIndex * 0.05f;
			if(_deltaT >= intervalTime){
				// The timer restarts before the cap check, so when all four slots are full the
				// next attempt waits a whole interval.
				m_GuestTime = Time.time;
				
				int tmp = UnityEngine.Random.Range(0, 9) % 4;
				if (m_CustomerCount >= 4) {
					return;
				}
				// Draws again until it lands on a slot whose flag is clear.
				while (GuestInGameFlag[tmp]) {
					tmp = UnityEngine.Random.Range(0, 9) % 4;
				}
				
				if (tmp < 4) {
				
					int GuestNumber = UnityEngine.Random.Range (0, 9) % GuestNumberInGame () + 1;
					GameObject guest = Instantiate (m_Guest);
					guest.transform.SetParent (Guest_Parent.transform);
					guest.GetComponent<RectTransform> ().localPosition = GameData.TransPosition(GuestPosition [tmp]);
					guest.GetComponent<RectTransform> ().localScale = new Vector3 (0.9f, 0.9f, 0.9f);

					int nn = UnityEngine.Random.Range (0, 82) % m_ramenList.Length;
					int D_number = UnityEngine.Random.Range (0, 9) % (m_DrinkCount + 1);
					guest.GetComponent<GuestController>()._Parent = gameObject;
					guest.GetComponent<GuestController>().InitCustomer (GuestNumber, m_ramenList[nn], D_number, tmp);
					GuestInGameFlag [tmp] = true;
					_GuestsInGame [tmp] = guest;
					m_CustomerCount += 1;
				}
			}
		}

	
	}
	
	public void ViewCustomerRamenExplain (int index, int R_type)
	{
		// Level 1 tutorial: any guest click while the tutorial is on opens the FirstFood step,
		// pointing at food slot 0.
		if (GameData.LevelIndex == 1 && TutorialFlag && tutorialGuest != null) {
			TutorialPanel.SetActive(true);
			TutorialPanel.GetComponent<TutorialController>().TutName = "FirstFood";
			TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = FoodBtn[0];
			TutorialPanel.GetComponent<TutorialController>().METHODFDSCRIPT = FoodBtn[0].GetComponent<FoodBtnScript>();
			TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
			TutorialFlag = true;
		}


		// Toggles the recipe bubble: the same guest closes it, and another guest redraws it for
		// that guest.
		if (G_RamenExplain.activeSelf == false) {
			G_RamenExplain.SetActive (true);
			G_GuestIndex = index;
		} else {
			if (G_GuestIndex == index) {
				G_RamenExplain.SetActive (false);
				return;
			} else {
				G_GuestIndex = index;
			}
			
		}
		
		//search child Parent			
		int len = G_RamenExplain.transform.childCount;
		// Always removes child 0, since DestroyImmediate shifts the remaining children down at
		// once.
		for (int i = 0; i<len; i++) {
			DestroyImmediate (G_RamenExplain.transform.GetChild (0).gameObject);
		}

		GameObject reference = new GameObject ();
		reference.AddComponent<RectTransform> ();
		reference.AddComponent<Image> ();
		reference.name = "NeedRamen";
		reference.transform.SetParent (G_RamenExplain.transform);
		string rRefImg = "Image/Addresources/public_ramen/rslm" + RamenIMGNum (R_type).ToString () + "_10" + GameData.NumberToString (R_type);
		
		reference.GetComponent<Image> ().sprite = Resources.Load<Sprite> (rRefImg);
		reference.GetComponent<Image> ().SetNativeSize ();
		reference.GetComponent<RectTransform> ().localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		reference.GetComponent<RectTransform> ().localPosition = new Vector3 (-220 - 15, 0, 0);
		

		GameObject EqualIMG = new GameObject ();
		EqualIMG.AddComponent<RectTransform> ();
		EqualIMG.AddComponent<Image> ();
		EqualIMG.name = "Equal";
		EqualIMG.transform.SetParent (G_RamenExplain.transform);
		EqualIMG.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_noodlebox, "noodleIntroduceEqual");
		EqualIMG.GetComponent<Image> ().SetNativeSize ();
		EqualIMG.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		EqualIMG.GetComponent<RectTransform> ().localPosition = new Vector3 (-160, 0, 0);
		
		int nn = GameData.NoodleInFoodList [R_type - 1].Count;

		// Ingredients are laid out left to right from x = -140, each centred by half its scaled
		// width. Two 80-wide foods at scale 0.5 land at -120 and -80.
		Vector3 tmpPosition = new Vector3 (-140, 0, 0);		
		for (int i = 0; i<nn; i++) {
			int N_Name = GameData.NoodleInFoodList [R_type - 1] [i];
			GameObject FoodInReference = new GameObject ();
			FoodInReference.AddComponent<RectTransform> ();
			FoodInReference.AddComponent<Image> ();
			FoodInReference.name = "Food_" + i.ToString ();
			FoodInReference.transform.SetParent (G_RamenExplain.transform);

			// Soups use the full-size noodle box icons, and other foods use their in-bowl sprites
			// at half size.
			if(N_Name != 301 && N_Name != 302){
				FoodInReference.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_gamefood, "food_on_bowl_" + N_Name.ToString ());
				FoodInReference.GetComponent<Image> ().SetNativeSize ();
				FoodInReference.GetComponent<RectTransform> ().localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			}else if(N_Name == 301){
				FoodInReference.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_noodlebox, "noodleIntroduceYellow");
				FoodInReference.GetComponent<Image> ().SetNativeSize ();
				FoodInReference.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			}else if (N_Name == 302){
				FoodInReference.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_noodlebox, "noodleIntroduceRed");
				FoodInReference.GetComponent<Image> ().SetNativeSize ();
				FoodInReference.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			}
			Vector2 tSize = FoodInReference.GetComponent<RectTransform> ().sizeDelta * FoodInReference.GetComponent<RectTransform> ().localScale.x;

			tmpPosition += new Vector3 (tSize.x / 2.0f, 0, 0);
			//不能使用Position
			FoodInReference.GetComponent<RectTransform> ().localPosition = tmpPosition;
			tmpPosition += new Vector3 (tSize.x / 2.0f, 0, 0);
		}
	
		GameObject arrowObj = new GameObject ();
		arrowObj.AddComponent<RectTransform> ();
		arrowObj.AddComponent<Image> ();
		arrowObj.name = "Arrow";
		arrowObj.transform.SetParent (G_RamenExplain.transform);
		
		arrowObj.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_noodlebox, "noodleIntroduceTick");
		arrowObj.GetComponent<Image> ().SetNativeSize ();
		arrowObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		
		// Places the tick arrow under the guest's slot. For a 200-tall bubble and a 30-tall arrow
		// the offset is 100 - 52 + 15 = 63 below the slot point.
		Vector3 tmp = new Vector3 (0, G_RamenExplain.GetComponent<RectTransform> ().sizeDelta.y / 2.0f - 4 - 48.0f, 48 - 48);
		tmp += new Vector3 (0, arrowObj.GetComponent<RectTransform> ().sizeDelta.y / 2.0f, 0);
		arrowObj.GetComponent<RectTransform> ().localPosition = GuestPosition [index] - tmp;
	}
	
	string TimeToString (int _time)
	{
		// Negative times are shown as 0. Below a minute the text is "00:" plus the seconds.
		// Otherwise 70 gives NumberToString(1) + ":" + NumberToString(10).
		string a = string.Empty;
		if (_time < 0) {
			_time = 0;
		}
		if (_time < 60) {
			a = "00:" + GameData.NumberToString (_time);
		} else if (_time >= 60) {
			int minutes = _time / 60;
			a = GameData.NumberToString (minutes) + ":" + GameData.NumberToString (_time - 60 * minutes);
		}
		return a;
	}
	
	private void ViewNumber (GameObject m_parent, Sprite[] s_dummy, string num)
	{
		// Clears the old digits before drawing the new number at the parent's centre.
		int len = m_parent.transform.childCount;
		for (int i = 0; i<len; i++) {
			DestroyImmediate (m_parent.transform.GetChild (0).gameObject);
		}
		GameObject tmp = GameData.NumberSprite (s_dummy, num);
		tmp.transform.SetParent (m_parent.transform);
		tmp.GetComponent<RectTransform> ().localPosition = Vector3.zero;
		tmp.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
	}
	
	/// <summary>
	/// Raises the food button click event.
	/// </summary>
	private void OnFoodBtnClick (FoodBtnScript _Script)
	{
		// Drinks toggle a selection. Clicking the selected drink releases it without using one,
		// and clicking another drink while one is selected does nothing. Slot 7 is stored as drink
		// 1.
		if (_Script.FoodType == "Drink") {
			if (m_DrinkSelectedFlag) {
				if (m_DrinkSelectedIndex != _Script._Index - 7 + 1) {
					return;
				} else {
					ReleaseDrinkFlag (0);			
					m_DrinkSelectedFlag = false;
					m_DrinkSelectedIndex = -1;
				}
			} else {
				m_DrinkSelectedFlag = true;
				m_DrinkSelectedIndex = _Script._Index - 7 + 1;
				_Script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/buttondown");
				_Script.GetComponent<AudioSource>().Play();
				// Deferred with Invoke rather than called directly; on level 2 it points the
				// tutorial at the first guest.
				Invoke("DrinkTutorial", 0);
			}
			
			return;
		}
		
		// The snack's selection mirrors its ClickFlag, and its image switches between the ticked
		// and plain snack sprites.
		if (_Script.FoodType == "Snack") {
			m_SnackSelectedFlag = _Script.ClickFlag;
			if (_Script.ClickFlag) {
				_Script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/buttondown");
				_Script.GetComponent<AudioSource>().Play();
				_Script.gameObject.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_gamefood, "tick_snack_0" + (GameData.KitchenUpgrade [(int)KITCHENUPGRADE.Snack].ToString ()));
				_Script.gameObject.GetComponent<Image>().SetNativeSize();
			}else{
				_Script.gameObject.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_gamefood, "snack_0" + GameData.KitchenUpgrade [(int)KITCHENUPGRADE.Snack].ToString ());
				_Script.gameObject.GetComponent<Image>().SetNativeSize();
			}
			return;
		}
		
		// Food is refused with a warning sound after cooking has finished or when it is already in
		// the bowl, and refused silently while soup is cooking.
		if (m_RamenCompleteFlag) {
			_Script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/stagelimitationwarning");
			_Script.GetComponent<AudioSource>().Play();
			return;
		}
		
		if (SearchFoodInBowl (_Script.FoodName)) {
			_Script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/stagelimitationwarning");
			_Script.GetComponent<AudioSource>().Play();
			return;
		}
		
		if (SoupBtnClickFlag) {
			return;
		}
		
		_Script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/buttondown");
		_Script.GetComponent<AudioSource>().Play();
			
		// Stock is used and the id recorded before the level 1 tutorial checks below, which may
		// return before the food is drawn.
		_Script.DecreaseCount ();
		
		m_currentFoodList.Add (_Script.FoodName);
		// Food 101 gives 1 and 102 gives 2. On level 1, 101 after FirstFood opens SecondFood at
		// slot 2, and 102 after SecondFood opens SoupFood at the yellow soup.
		int tmpVal = Convert.ToInt32(_Script.FoodName) - 100;
		if(GameData.LevelIndex == 1 && TutorialFlag){
			if(tmpVal == 1 && !GameData.TutorialFlag("SecondFood") && GameData.TutorialFlag("FirstFood")){
				if(TutorialFlag){
			      	TutorialPanel.SetActive(true);
				    TutorialPanel.GetComponent<TutorialController>().TutName = "SecondFood";
					TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = FoodBtn[2];
					TutorialPanel.GetComponent<TutorialController>().METHODFDSCRIPT = FoodBtn[2].GetComponent<FoodBtnScript>();
			      	TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
					TutorialFlag = true;
				}
			}else if(tmpVal == 1 && !GameData.TutorialFlag("FirstFood")){
				return;
			}else if(tmpVal == 2 && !GameData.TutorialFlag("SoupFood") && GameData.TutorialFlag("SecondFood")){
				if(TutorialFlag){
			      	TutorialPanel.SetActive(true);
				    TutorialPanel.GetComponent<TutorialController>().TutName = "SoupFood";
					TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = SoupBtn[0];
					TutorialPanel.GetComponent<TutorialController>().METHODBTNSCRIPT= SoupBtn[0].GetComponent<ButtonScript>();
			      	TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
					TutorialFlag = true;
				}
			}else if(tmpVal == 2 && !GameData.TutorialFlag("SecondFood")){
				return;
			}
		}

		GameObject tmp = new GameObject ();
		tmp.AddComponent<RectTransform> ();
		tmp.AddComponent<Image> ();
		// The child is named by its food id so InBowlSiblingIndex can read it back and keep the
		// bowl layers in id order.
		tmp.name = _Script.FoodName.ToString ();
		tmp.transform.SetParent (Bowl.transform);
		tmp.GetComponent<RectTransform> ().anchorMin = Vector2.zero;
		tmp.GetComponent<RectTransform> ().anchorMax = Vector2.zero;
		tmp.transform.SetSiblingIndex (InBowlSiblingIndex (_Script.FoodName));
		tmp.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_gamefood, "food_on_bowl_" + _Script.FoodName);
		tmp.GetComponent<Image> ().SetNativeSize ();	
		tmp.GetComponent<Image> ().preserveAspect = true;
		tmp.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);

		// Placed at its FoodOnBowl offset measured from entry 1. Ids of 100 or less sit at the
		// bowl's origin.
		if (tmpVal >= 1) {
			tmp.GetComponent<RectTransform> ().localPosition = GameData.FoodOnBowl [tmpVal]-GameData.FoodOnBowl[1];
		} else {
			tmp.GetComponent<RectTransform> ().localPosition = Vector3.zero;
		}
	}

	private void DrinkTutorial(){
		// Level 2 tutorial: marks the tea button as clicked and points the SendGuestDrink step at
		// the first guest.
		if (GameData.LevelIndex == 2 && TutorialFlag) {
			FoodBtn [7].GetComponent<FoodBtnScript> ().ClickFlag = true;
			TutorialPanel.SetActive (true);
			TutorialPanel.GetComponent<TutorialController> ().TutName = "SendGuestDrink";
			TutorialPanel.GetComponent<TutorialController> ().TUTBUTTON = tutorialGuest;
			TutorialPanel.GetComponent<TutorialController> ().METHODFDSCRIPT = null;
			TutorialPanel.GetComponent<TutorialController> ().InitTutorialPanel ();
			TutorialFlag = true;
		}
	}

	private void SnackTutorial(){
		// Opens the same SendGuestDrink step on level 2, without marking any button clicked.
		if (GameData.LevelIndex == 2 && TutorialFlag) {
			TutorialPanel.SetActive (true);
			TutorialPanel.GetComponent<TutorialController> ().TutName = "SendGuestDrink";
			TutorialPanel.GetComponent<TutorialController> ().TUTBUTTON = tutorialGuest;
			TutorialPanel.GetComponent<TutorialController> ().METHODFDSCRIPT = null;
			TutorialPanel.GetComponent<TutorialController> ().InitTutorialPanel ();
			TutorialFlag = true;
		}
	}
	
	/// <summary>
	/// Ins the bowl sibling index.
	/// </summary>
	/// <returns>The bowl sibling index.</returns>
	/// <param name="S_name">S_name.</param>
	private int InBowlSiblingIndex (int S_name)
	{
		// Returns the first child whose id is at or above the new one, so the ids stay ascending.
		// With children 101 and 104, adding 103 returns 1.
		int totalChild = Bowl.transform.childCount;
		for (int i = 0; i<totalChild; i++) {
			int _name = Convert.ToInt32 (Bowl.transform.GetChild (i).name);
			if (_name >= S_name) {
				return i;
			}
		}
		return totalChild;
	}
	
	/// <summary>
	/// Searches the bowl for a food.
	/// </summary>
	/// <returns><c>true</c>, if the food is in the bowl, <c>false</c> otherwise.</returns>
	/// <param name="F_name">F_name.</param>
	private bool SearchFoodInBowl (int F_name)
	{
		// Linear scan of the bowl list; the bowl holds only a few ingredients.
		for (int i = 0; i<m_currentFoodList.Count; i++) {
			if (m_currentFoodList [i] == F_name) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Raises the soup button click event.
	/// </summary>
	public void OnSoupBtnClick (ButtonScript _Script)
	{
		// Ignored while soup is already cooking.
		if (SoupBtnClickFlag) {
			return;
		}
		
		SoupInBowl.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
		int soupFlag = _Script.ButtonType;
		SoupInBowl.SetActive (true);
		// Each soup is added only once. A second click of a soup already in the bowl returns, and
		// the soup layer stays shown.
		if (soupFlag == 1 && !SearchFoodInBowl (301)) {
			m_currentFoodList.Add (301);
		} else if (SearchFoodInBowl (301) && soupFlag == 1) {
			return;
		} else if (soupFlag == 2 && !SearchFoodInBowl (302)) {
			m_currentFoodList.Add (302);
		} else if (SearchFoodInBowl (302) && soupFlag == 2) {
			return;
		}
		
		// After the dish is finished, soup clicks only play the dump sound; the soup id may still
		// be added above.
		if (m_RamenCompleteFlag) {
			SoupInBowl.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/dao_la_ji");
			SoupInBowl.GetComponent<AudioSource>().Play();
			return;
		} else {
			SoupInBowl.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/audio_drop_water");
			SoupInBowl.GetComponent<AudioSource>().Play();
			
			SoupBtnClickFlag = true;
			
			// Starts one coroutine for each 0.1 s step up to m_soupWanTime. Each coroutine waits
			// its own delay, and SearchRamenCompleteFlag runs at the end of the cooking time.
			for (float n = 0.0f; n<=m_soupWanTime; n+=0.1f) {
				StartCoroutine("SoupProgressBar", n);
			}
			
			Invoke ("SearchRamenCompleteFlag", m_soupWanTime);
			
			SoupSmokeAnim (soupFlag);
		}
	}
	
	private IEnumerator SoupProgressBar (float dt)
	{
		// Each call handles one step of the bar. If cooking was cancelled meanwhile it hides the
		// bar. Otherwise it sets fill to dt / cooking time, so 0.8 / 1.6 = 0.5, and the last step
		// hides the bar.
		yield return new WaitForSeconds (dt);
		int nn = (GameData.LevelIndex - 1) / 30;
		Bowl_InGame [nn].transform.Find ("Progressbar").gameObject.SetActive (true);
		if (SoupBtnClickFlag == false) {
			Bowl_InGame [nn].transform.Find ("Progressbar").gameObject.SetActive (false);
		} else {
			Bowl_InGame [nn].transform.Find ("Progressbar").GetChild(0).GetComponent<Image> ().fillAmount = 1.0f / m_soupWanTime * dt;
			if (dt >= m_soupWanTime - 0.1f) {
				Bowl_InGame [nn].transform.Find ("Progressbar").gameObject.SetActive (false);
			}
		}
	}
	
	private void SearchRamenCompleteFlag ()
	{
		// Expects m_RamenCompleteIndex to be -1 on entry; the reset paths set it back after each
		// dish.
		SoupInBowl.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/audio_task_complete");
		SoupInBowl.GetComponent<AudioSource>().Play();
		int _totalRamen = m_ramenList.Length;
		
		int _totalFoodInBowl = m_currentFoodList.Count;
		bool[] _an = new bool[_totalFoodInBowl];

		bool Flag_ = true;
		// A recipe matches when it has as many ingredients as the bowl and holds every bowl
		// ingredient. Bowl {101, 102, 301} matches that recipe, while recipe {101, 103, 301} fails
		// on 102. Flag_ is reset for each failed recipe, and the first match wins.
		for (int i = 0; i<_totalRamen; i++) {
			int foodInNoodle = GameData.NoodleInFoodList [m_ramenList [i] - 1].Count;
			if (foodInNoodle != _totalFoodInBowl) {
				continue;
			}
			
			for (int j = 0; j<_totalFoodInBowl; j++) {
				_an [j] = false;
				for (int t = 0; t<foodInNoodle; t++) {
					if (m_currentFoodList [j] == GameData.NoodleInFoodList [m_ramenList [i] - 1] [t]) {
						_an [j] = true;
					}
				}
				Flag_ &= _an [j];
			}
			if (Flag_ == false) {
				Flag_ = true;
			} else {
				m_RamenCompleteIndex = i;
				break;
			}
		}
		
		// The ingredient layers are removed whatever the result, since the bowl sprite now shows
		// the whole dish.
		int _count = Bowl.transform.childCount;
		for (int i = 0; i<_count; i++) {
			DestroyImmediate (Bowl.transform.GetChild (0).gameObject);
		}
		
		// If the bucket cancelled cooking meanwhile, the bowl is left not finished.
		if (SoupBtnClickFlag == false) {
			m_RamenCompleteFlag = false;
			return;
		}

		m_RamenCompleteFlag = true;
		SoupBtnClickFlag = false;
		// No match shows the unlike-ramen bowl and, once, a tutorial pointing at the bucket. Such
		// a bowl can only be dumped, because GiveRamenToGuestAnim needs a matched index.
		if (m_RamenCompleteIndex == -1) {
			Bowl.GetComponent<Image> ().sprite = Resources.Load<Sprite> (m_ramenUnlike);
			Debug.Log ("Finish11");
			
			if (GameData.TutorialFlag ("UnlikeRamen") == false) {
				TutorialPanel.SetActive (true);
				TutorialPanel.GetComponent<TutorialController> ().TutName = "UnlikeRamen";
				TutorialPanel.GetComponent<TutorialController> ().TUTBUTTON = Bucket;
				TutorialPanel.GetComponent<TutorialController> ().METHODBTNSCRIPT = Bucket.GetComponent<ButtonScript> ();
				TutorialPanel.GetComponent<TutorialController> ().InitTutorialPanel ();
			}
	
		} else {
			// On a match, level 1 opens the CompleteFood step on the first guest, hides the lid
			// and shows the finished ramen picture.
			if(GameData.LevelIndex == 1 && TutorialFlag && !GameData.TutorialFlag("CompleteFood")){
				TutorialPanel.SetActive(true);
				TutorialPanel.GetComponent<TutorialController>().TutName = "CompleteFood";
				TutorialPanel.GetComponent<TutorialController>().TUTBUTTON = tutorialGuest;
				TutorialPanel.GetComponent<TutorialController>().METHODBTNSCRIPT = null;
				TutorialPanel.GetComponent<TutorialController>().InitTutorialPanel();
				TutorialFlag = true;
			}
			BowlUpVisible (false);
			Bowl.GetComponent<Image> ().sprite = Resources.Load<Sprite> (m_ramenName [m_RamenCompleteIndex]);
			Bowl.GetComponent<Image> ().SetNativeSize ();
			Debug.Log ("Finish1");

		}
	}
	
	private void BowlUpVisible (bool b)
	{
		// Looks up the lid as a sibling of Bowl, then sets its alpha and active state together.
		Transform _bowlup = Bowl.transform.parent.Find ("kw_bowl_up");
		if (_bowlup == null) {
			Debug.Log ("Null BowlUp");
			return;
		}
		if (!b) {
			_bowlup.GetComponent<Image> ().color = new Color (255, 255, 255, 0);
		} else {
			_bowlup.GetComponent<Image> ().color = new Color (255, 255, 255, 255);
		}
		_bowlup.gameObject.SetActive (b);
	}
	
	private void SoupInBowlSetActive ()
	{
		// Hides the soup layer and clears the matched recipe index.
		SoupInBowl.SetActive (false);
		m_RamenCompleteIndex = -1;
	}
	
	//GiveRamenToGuest
	public void GiveRamenToGuestAnim (int index)
	{
		// Only a matched ramen can be served.
		if (!m_RamenCompleteFlag || m_RamenCompleteIndex == -1) {
			return;
		}
		
		Vector3 Pbegin = Bowl.transform.position - transform.position;
		Vector3 Ptarget = GuestPosition [index] + Guest_Parent.transform.position - transform.position;
		
		// Tweens left on Bowl are removed first so the copy does not carry them.
		if (Bowl.GetComponent<TweenPosition> () != null) {
			DestroyImmediate (Bowl.GetComponent<TweenPosition> ());
		}
		
		if (Bowl.GetComponent<TweenScale> () != null) {
			DestroyImmediate (Bowl.GetComponent<TweenScale> ());
		}
		
		// A copy flies from the bowl to the guest's slot, shrinking from 1 to 0.2, and is
		// destroyed after 0.5 s. The real bowl stays hidden until ReleaseRamenBowl resets it at
		// the same moment.
		GameObject bb = Instantiate (Bowl);
		int nn = (GameData.LevelIndex - 1) / 30;
		Bowl_InGame [nn].SetActive (false);
		bb.transform.SetParent (transform);
		GameData.AddAnimationMoveANDScale (bb, Pbegin, Ptarget, new Vector3 (1, 1, 1), new Vector3 (0.2f, 0.2f, 0.2f));
		Destroy (bb, 0.5f);
		Invoke ("ReleaseRamenBowl", 0.5f);
	}
	
	private void ReleaseRamenBowl ()
	{
		// Same reset as the bucket: clear the layers and the ingredient list, leave the finished
		// state, and redraw the empty bowl through ViewBowlImage.
		int _count = Bowl.transform.childCount;
		for (int i = 0; i<_count; i++) {
			DestroyImmediate (Bowl.transform.GetChild (0).gameObject);
		}
		int nn = (GameData.LevelIndex - 1) / 30;
		Bowl_InGame [nn].SetActive (true);
		m_currentFoodList.Clear ();
		m_RamenCompleteFlag = false;
		SoupBtnClickFlag = false;
		SoupInBowl.SetActive (false);

		ViewBowlImage ();
		
		m_RamenCompleteIndex = -1;
		Bowl_InGame [(GameData.LevelIndex - 1) / 30].GetComponent<Animator> ().Play ("bowl_Init");
		
	}
	
	public void GiveDrinkToGuestAnim (int index, int viewIndex)
	{
		// index is the drink number 1 to 3, which is button 6 + index. viewIndex is the guest
		// slot. This only animates; ReleaseDrinkFlag(1) uses up the drink.
		GameObject cc = Instantiate (FoodBtn [7+index-1]);
		cc.transform.SetParent (transform);

		int len = cc.transform.childCount;
		for (int i = 0; i<len; i++) {
			// Children are hidden on the copy so that only the drink image flies.
			cc.transform.GetChild (i).gameObject.SetActive(false);
		}
		
		cc.AddComponent<Animation> ();
		Vector3 Pbegin = FoodBtn [7+index-1].transform.position - transform.position;
		Vector3 Ptarget = GuestPosition [viewIndex] + Guest_Parent.transform.position - transform.position;
		GameData.AddAnimationMoveANDScale (cc, Pbegin, Ptarget, new Vector3 (1, 1, 1),new Vector3 (0.2f, 0.2f, 0.2f));
		Destroy (cc, 0.5f);
	}

	public void GiveSnackToGuestAnim(int index){
		
		// Copies the top snack image. ReleaseSnack takes that snack off the stack 0.5 s later,
		// when the copy is destroyed.
		GameObject cc = Instantiate (tutorialSnackBtn);
		cc.transform.SetParent (transform);

		cc.AddComponent<Animation> ();
		Vector3 Pbegin = tutorialSnackBtn.transform.position - transform.position;
		Vector3 Ptarget = GuestPosition [index] + Guest_Parent.transform.position - transform.position;
		GameData.AddAnimationMoveANDScale (cc, Pbegin, Ptarget, new Vector3 (1, 1, 1),new Vector3 (0.2f, 0.2f, 0.2f));

		Invoke ("ReleaseSnack", 0.5f);
		Destroy (cc, 0.5f);
	}
	
	public void ReleaseDrinkFlag (int index)
	{	
		// index 1 means the drink was served and uses one up; any other value only deselects.
		// Expects a selected drink, with m_DrinkSelectedIndex from 1 to 3.
		if (index == 1) {
			FoodBtn [7+m_DrinkSelectedIndex-1].GetComponent<FoodBtnScript> ().FoodCount -= 1;
		}
		GameObject Parent = FoodBtn [7+m_DrinkSelectedIndex-1];
		Parent.GetComponent<FoodBtnScript>().ClickFlag = false;
		m_DrinkSelectedFlag = false;
		m_DrinkSelectedIndex = -1;
	}
	
	public void ReleaseRamenexplain (int index)
	{
		// Closes the recipe bubble only if it is showing this guest's slot.
		if (G_RamenExplain.activeSelf) {
			if (G_GuestIndex == index) {
				G_RamenExplain.SetActive (false);
			}
		}
	}
	
	public void ReleaseSnack ()
	{
		// The stack shrinks by one and is redrawn, which turns it into the refill button at 0.
		SnackCount -= 1;
		m_SnackSelectedFlag = false;
		ViewSnack ();
	}
	
	GameObject Hearts, LevelScore, LevelNum;
	GameObject[] GetStars = new GameObject[3];
	
	
	public void AddTelePhoneBuyNumber (int index)
	{
		// Instant restock: slot 0 gains 15 and other slots gain 10, the same amounts as their
		// starting stock.
		if (index == 0) {
			FoodBtn [index].GetComponent<FoodBtnScript> ().FoodCount += 15;
		} else {
			FoodBtn [index].GetComponent<FoodBtnScript> ().FoodCount += 10;			
		}
	}
	
	public void AddTelePhoneProgress (int index)
	{
		// Timed restock: a bar is built on the food button, filled by ProgressBar, and the stock
		// is added by AddFoodFromTelephone after 2 s.
		GameObject pan = new GameObject ();
		pan.name = "Tele_progress";
		
		pan.AddComponent<RectTransform> ();
		pan.AddComponent<Image> ();
		pan.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Image/Addresources/game_1/short_progress_bar_buttom");
		pan.GetComponent<Image> ().SetNativeSize ();
		pan.GetComponent<Image> ().preserveAspect = true;
		
		GameObject a1 = new GameObject ();
		a1.transform.SetParent (pan.transform);
		a1.name = "ProgressBar";
		a1.AddComponent<RectTransform> ();
		a1.AddComponent<Image> ();
		a1.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Image/Addresources/game_1/short_progress_bar_top");
		a1.GetComponent<Image> ().SetNativeSize ();
		a1.GetComponent<Image> ().preserveAspect = true;
		a1.GetComponent<Image> ().type = Image.Type.Filled;
		a1.GetComponent<Image> ().fillMethod = Image.FillMethod.Horizontal;
		a1.GetComponent<RectTransform> ().localPosition = Vector3.zero;
		a1.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		
		pan.transform.SetParent (FoodBtn [index].transform);
		pan.GetComponent<RectTransform> ().localPosition = Vector3.zero;
		pan.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		
		StartCoroutine ("ProgressBar", pan);
		
		StartCoroutine ("AddFoodFromTelephone", index);
		
		Destroy (pan, 2.5f);
	}
	
	IEnumerator AddFoodFromTelephone (int index)
	{
		// Adds the same amounts as AddTelePhoneBuyNumber once the 2 s delivery is over.
		yield return new WaitForSeconds (2.0f);
		if (index == 0) {
			FoodBtn [index].GetComponent<FoodBtnScript> ().FoodCount += 15;
		} else {
			FoodBtn [index].GetComponent<FoodBtnScript> ().FoodCount += 10;			
		}
	}
	
	IEnumerator ProgressBar (GameObject instance)
	{
		// Each step waits 0.1 s, so the bar fills in the 2 s the delivery takes. The null check
		// covers the bar being destroyed at 2.5 s.
		for (float n = 0.0f; n <= 1.0f; n+=0.05f) {
			yield return new WaitForSeconds (0.1f);
			if (instance != null) {
				instance.transform.GetChild (0).GetComponent<Image> ().fillAmount = n;
			}
		}
	}
	
	public void SetCustomerHeart (int Heartcount)
	{
		// Adds hearts and redraws the heart bar, which may trigger the full-heart bonus.
		m_totalheart += Heartcount;
		ViewCoinExp ();
	}
	
	public void SetCustomerScore (int TotalScore)
	{
		m_score += TotalScore;
		// Star fill is coins over the level score number. 50 of 100 gives 0.5, which passes the
		// first threshold but not the second at 0.531.
		StarScore.transform.GetChild (0).GetComponent<Image> ().fillAmount = (float)m_score / GameData.LevelScoreNumber [GameData.LevelIndex - 1];
		
		GetStar ();
		
		ViewCoinExp ();
	}
	
	private void GetStar ()
	{
		// Checks every threshold on every call, so m_getstars ends at the highest reached: a fill
		// of 0.6 gives 2. A star's animation plays once, because its Animator is destroyed after 1
		// s, but its sound plays on each call past the threshold.
		float fIllval = StarScore.transform.GetChild (0).GetComponent<Image> ().fillAmount;
		if (fIllval >= 0.3263) {
			if (GetStars [0].GetComponent<Animator> () != null) {
				GetStars [0].GetComponent<Animator>().Play("GetStarAnim");
				Destroy(GetStars[0].GetComponent<Animator>(), 1.0f);
			}
			m_getstars = 1;
			if(GetStars[0].transform.GetChild(1).gameObject.GetComponent<AudioSource>() == null){
				GetStars[0].transform.GetChild(1).gameObject.AddComponent<AudioSource>();
			}
			AudioSource _Source = GetStars[0].transform.GetChild(1).gameObject.GetComponent<AudioSource>();
			_Source.rolloffMode = AudioRolloffMode.Custom;
			_Source.spread = 360;
			_Source.maxDistance = 60f*60f;
			GetStars[0].transform.GetChild(1).gameObject.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
			GetStars[0].transform.GetChild(1).gameObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/audio_task_progress");
			GetStars[0].transform.GetChild(1).gameObject.GetComponent<AudioSource>().Play();
		}
		if (fIllval >= 0.531) {
			if (GetStars [1].GetComponent<Animator> () != null) {
				GetStars [1].GetComponent<Animator>().Play("GetStarAnim");
				Destroy(GetStars[1].GetComponent<Animator>(), 1.0f);
			}
			m_getstars = 2;
			if(GetStars[1].transform.GetChild(1).gameObject.GetComponent<AudioSource>() == null){
				GetStars[1].transform.GetChild(1).gameObject.AddComponent<AudioSource>();
			}
			AudioSource _Source = GetStars[1].transform.GetChild(1).GetComponent<AudioSource>();
			_Source.rolloffMode = AudioRolloffMode.Custom;
			_Source.spread = 360;
			_Source.maxDistance = 60f*60f;
			GetStars[1].transform.GetChild(1).gameObject.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
			GetStars[1].transform.GetChild(1).gameObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/audio_task_progress");
			GetStars[1].transform.GetChild(1).gameObject.GetComponent<AudioSource>().Play();
		}
		if (fIllval >= 0.999) {
			if (GetStars [2].GetComponent<Animator> () != null) {
				GetStars [2].GetComponent<Animator>().Play("GetStarAnim");
				Destroy(GetStars[2].GetComponent<Animator>(), 1.0f);
			}
			if(GetStars[2].transform.GetChild(1).gameObject.GetComponent<AudioSource>() == null){
				GetStars[2].transform.GetChild(1).gameObject.AddComponent<AudioSource>();
			}
			AudioSource _Source = GetStars[2].transform.GetChild(1).gameObject.GetComponent<AudioSource>();
			_Source.rolloffMode = AudioRolloffMode.Custom;
			_Source.spread = 360;
			_Source.maxDistance = 60f*60f;
			GetStars[2].transform.GetChild(1).gameObject.GetComponent<AudioSource>().enabled = GameData.SoundFlag;
			GetStars[2].transform.GetChild(1).gameObject.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/audio_task_progress");
			GetStars[2].transform.GetChild(1).gameObject.GetComponent<AudioSource>().Play();
			m_getstars = 3;
		}
	}
	
	public void ViewCoinExp ()
	{
		// Heart fill is hearts over 60, so 45 gives 0.75.
		Hearts.transform.GetChild (0).GetComponent<Image> ().fillAmount = m_totalheart / 60.0f;
		// At 60 or more, coroutines every 0.05 s drain the bar over 5 s. FullHeartAnim triggers
		// the guests and zeroes the count.
		if (m_totalheart >= 60) {
			for (float n = 0; n <= 5f; n+=0.05f) {
				StartCoroutine ("HeartAnim", n);
			}
			FullHeartFlag = true;
			FullHeartAnim();
		}

		// The coin counter is redrawn here, so every score and heart update refreshes it.
		ViewNumber (LevelScore, GameData.S_N_yellow_num, m_score.ToString ());
	}

	private void FullHeartAnim(){
		// Skips empty slots and guests already showing their coin image.
		for (int n = 0; n<_GuestsInGame.Length; n++) {
			if(_GuestsInGame[n] == null){
				continue;
			}

			GuestController _gc = _GuestsInGame[n].GetComponent<GuestController>();
			if(_gc.m_CoinIMG.activeSelf){
				continue;
			}
			_gc.FullHeartAnim();
		}

		m_totalheart = 0;

	}

	IEnumerator HeartAnim (float dt)
	{
		// Drains the bar linearly: at dt 2.5 the fill is 0.5. The last step clears the hearts,
		// empties the bar and ends the full-heart state.
		yield return new WaitForSeconds (dt);
		Hearts.transform.GetChild (0).GetComponent<Image> ().fillAmount = 1 - dt / 5;
		if (dt >= 4.9f) {
			m_totalheart = 0;
			Hearts.transform.GetChild (0).GetComponent<Image> ().fillAmount = 0;
			FullHeartFlag = false;
		}
	}
	
	private void SoupSmokeAnim (int index)
	{	
		// Uses the same bowl variant index as ViewBowlImage.
		int nn = (GameData.LevelIndex - 1) / 30;
		float SpoonSize_Width,SpoonSize_Height;

		SpoonSize_Width = SoupInBowl.GetComponent<RectTransform> ().rect.width;
		SpoonSize_Height = SoupInBowl.GetComponent<RectTransform> ().rect.height;

		Debug.Log("SpoonSize_Width::   "+SpoonSize_Width+"     SpoonSize_Height::    "+SpoonSize_Height);
		// Button 1 is the yellow soup and button 2 the red one.
		if (index == 1) {
			Bowl_InGame [nn].GetComponent<Animator>().Play("soup_yellowAnim");
		} else if (index == 2) {
			Bowl_InGame [nn].GetComponent<Animator>().Play("soup_redAnim");
		}
	}
	
	/// <summary>
	/// Raises the bucket button click event.
	/// </summary>
	private void OnBucketBtnClick ()
	{
		// Works at any time, even mid-cooking. Pending progress coroutines see SoupBtnClickFlag
		// cleared and hide the bar.
		GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/dao_la_ji");
		GetComponent<AudioSource>().Play();
		
		int _count = Bowl.transform.childCount;
		for (int i = 0; i<_count; i++) {
			DestroyImmediate (Bowl.transform.GetChild (0).gameObject);
		}
		// Throwing the bowl away also cancels cooking and its pending SearchRamenCompleteFlag, so
		// it cannot finish a soup started after this.
		CancelInvoke ("SearchRamenCompleteFlag");
		m_currentFoodList.Clear ();
		m_RamenCompleteFlag = false;
		SoupBtnClickFlag = false;
		SoupInBowl.SetActive (false);
		
		// ViewBowlImage brings back the empty bowl and lid after the finished ramen picture.
		ViewBowlImage ();
		m_RamenCompleteIndex = -1;
		Bowl_InGame [(GameData.LevelIndex - 1) / 30].GetComponent<Animator> ().Play ("bowl_Init");
	}
	
	private void ViewTelephoneIMG(){
		// The phone sprite follows the telephone upgrade level, for example level 2 loads
		// market_phone_Lv2.
		int nn = GameData.KitchenUpgrade[(int)KITCHENUPGRADE.Telephone];
		string sImg = "Image/Addresources/game_1/market_phone_Lv"+nn.ToString();
		Telephone.GetComponent<Image>().sprite = Resources.Load<Sprite>(sImg);
	}
	
	private void OnTelephoneBtnClick (ButtonScript _script)
	{
		_script.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/phone_began");
		_script.GetComponent<AudioSource>().Play();
		
		// TelephoneDlgController runs the order dialog.
		TelephonePanel.SetActive (true);
		TelephonePanel.GetComponent<TelephoneDlgController> ().InitTelephoneDlg ();
	}

	void OnPauseGame()
	{
		// Same AdShowRequest_Unity choice as CloseGame.
		if(!SDKManager.cpsShow )
		{
			SDKManager.GetInstance().AdShowRequest_Unity(2, 1,string.Empty);
		}else{
			SDKManager.GetInstance().AdShowRequest_Unity(4, 101,string.Empty);
		}
		// Stops the clock and the music, then opens the pause dialog.
		StartFlag = false;
		transform.parent.GetComponent<AudioSource>().Stop();
		PausePanel.GetComponent<PausePanelController> ().InitPauseDlg ();
	}

	void GameSave ()
	{
		// A fresh GameSaveController writes the game data out; Update calls this before leaving
		// the scene on Escape.
		GameSaveController _save = new GameSaveController ();
		_save.GameDataSave ();
	}
}
