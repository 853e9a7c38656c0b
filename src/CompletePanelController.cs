/*
 * Runs the end-of-level result panel. InitCompleteDlg runs the child lookups and button wiring in
 * Start if they haven't run yet, then records the result: it updates star, reward, coin and
 * achievement totals in the static GameData and rebuilds the level, reward and score digits as
 * sprite children. It then shows the win or loss art, plays star sounds, and saves. The buttons
 * reach the private handlers by name through ButtonScript, and each handler loads another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CompletePanelController : MonoBehaviour {

	/// <summary>
	/// Star images found in Start and hidden there. InitCompleteDlg shows the first starcount of
	/// them by index, so star counts run from 0 to 3.
	/// </summary>
	private GameObject[] _StarIMG = new GameObject[3];
	private GameObject _LevelIMG;
	private GameObject _LevelNUM;
	private GameObject _CompleteLost;

	/// <summary>
	/// Each button gets a ButtonScript whose Parent is this object and whose FunctionName names one
	/// of the private click handlers below.
	/// </summary>
	private GameObject B_Achieve;
	private GameObject B_Menu;
	private GameObject B_Replay;
	private GameObject B_Next;

	private GameObject _ScoreIMG;
	private GameObject _ScoreNUM;

	private GameObject _YougetIMG;
	private GameObject _CashNUM;
	private GameObject _PowerNUM;

	private Text Dlg_Text;
	/// <summary>
	/// Both fields are overwritten by InitCompleteDlg, so SetCompleteDlg's values last only until
	/// the next Init call.
	/// </summary>
	private int GetStar;
	private int TotalScore;

	public GameObject TutorialPan;

	void Start () {
		// InitCompleteDlg may already have run this before the panel's first frame; Unity's own
		// call after that must not hide the stars it has just shown.
		if (_LevelIMG != null) {
			return;
		}
		// One AudioSource is shared by the star sounds and the loss sound, so a later clip
		// replaces an earlier one; maxDistance works out to 3600.
		if (GetComponent<AudioSource> () == null) {
			gameObject.AddComponent<AudioSource> ();
		}
		AudioSource audio = gameObject.GetComponent<AudioSource> ();
		audio.rolloffMode = AudioRolloffMode.Custom;
		audio.spread = 360f;
		audio.maxDistance = 60 * 60;
		GetComponent<AudioSource> ().enabled = GameData.SoundFlag;

		// Every lookup below is under the child "Dlg". A missing name makes Find return null, and
		// the .gameObject access then throws.
		Transform Dlg = transform.Find ("Dlg");
		//关卡号
		_LevelIMG = Dlg.Find ("Level_").gameObject;
		_LevelNUM = Dlg.Find ("Level_Num").gameObject;
		_CompleteLost = Dlg.Find ("Complete_Lost").gameObject;
		Dlg_Text = Dlg.Find ("dlg_text").GetComponent<Text> ();


		B_Achieve  = Dlg.Find ("achievementBtn").gameObject;
		if (B_Achieve.GetComponent<ButtonScript> () == null) {
			B_Achieve.AddComponent<ButtonScript> ();
		}
		B_Achieve.GetComponent<ButtonScript> ().Parent = this.gameObject;
		B_Achieve.GetComponent<ButtonScript> ().FunctionName = "OnAchievementBtnClick";
		B_Menu = Dlg.Find ("MenuBtn").gameObject;
		if (B_Menu.GetComponent<ButtonScript> () == null) {
			B_Menu.AddComponent<ButtonScript> ();
		}
		B_Menu.GetComponent<ButtonScript> ().Parent = this.gameObject;
		B_Menu.GetComponent<ButtonScript> ().FunctionName = "OnMenuBtnClick";

		B_Replay = Dlg.Find ("ReplayBtn").gameObject;
		if (B_Replay.GetComponent<ButtonScript> () == null) {
			B_Replay.AddComponent<ButtonScript> ();
		}
		B_Replay.GetComponent<ButtonScript> ().Parent = this.gameObject;
		B_Replay.GetComponent<ButtonScript> ().FunctionName = "OnReplayBtnClick";

		B_Next = Dlg.Find ("NextLevelBtn").gameObject;
		if (B_Next.GetComponent<ButtonScript> () == null) {
			B_Next.AddComponent<ButtonScript> ();
		}
		B_Next.GetComponent<ButtonScript> ().Parent = this.gameObject;
		B_Next.GetComponent<ButtonScript> ().FunctionName = "OnNextLevelBtnClick";

		_ScoreIMG = Dlg.Find ("ScoreIMG").gameObject;
		_ScoreNUM = Dlg.Find ("ScoreIMG_num").gameObject;

		_YougetIMG = Dlg.Find ("YouGetIMG").gameObject;
		_CashNUM = Dlg.Find ("YouGetIMG_num").Find ("Cash_IMG_num").gameObject;
		_PowerNUM = Dlg.Find ("YouGetIMG_num").Find ("Power_IMG_num").gameObject;

		// Looks up the children named Close_star_1 to Close_star_3.
		for (int i = 0; i < 3; i++) {
			_StarIMG [i] = Dlg.Find ("Close_star_" + (i + 1).ToString ()).gameObject;
			_StarIMG[i].SetActive(false);
		}

	}

	void Update () {

	}

	public void SetCompleteDlg(int starcount,int score){
		GetStar = starcount;
		TotalScore = score;
	}

	/// <summary>
	/// Always destroys child 0 and uses the count taken beforehand. DestroyImmediate removes the
	/// child at once, so the next one moves to index 0; three children take three passes.
	/// </summary>
	private void ClearChildObject(GameObject _parent){
		int num = _parent.transform.childCount;
		for (int i = 0; i < num; i++) {
			DestroyImmediate (_parent.transform.GetChild (0).gameObject);
		}
	}

	/// <summary>
	/// Each run waits num × 0.005 s, then replaces the score digits with num. Runs started together
	/// for 1..score therefore count up; for a score of 200, the last run shows 200 after 1 s.
	/// </summary>
	IEnumerator TotalScoreAnim(int num){
		yield return new WaitForSeconds (num * 0.005f);
		ClearChildObject (_ScoreNUM);
		GameObject _go = GameData.NumberSprite (GameData.S_N_closing_Score, num.ToString());
		_go.transform.SetParent (_ScoreNUM.transform);
		_go.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
		_go.GetComponent<RectTransform> ().localPosition = Vector3.zero;
	}

	public void InitCompleteDlg(int starcount,int score){
		// Lets this run before Start has had its frame, so the Find lookups and button wiring
		// exist before they are used below; Start then does nothing when Unity calls it.
		if (_LevelIMG == null) {
			Start ();
		}
		GetStar = starcount;
		// LevelIndex is 1-based, and only an improvement counts. With 1 star stored and 3 earned,
		// HaveStar and TotalStarCount each rise by 2 and 3 is stored. An equal or lower result
		// changes nothing.
		if (GetStar > GameData.LevelStars[GameData.LevelIndex - 1]) {
			GameData.HaveStar += GetStar - GameData.LevelStars[GameData.LevelIndex - 1];
			GameData.TotalStarCount += GetStar - GameData.LevelStars[GameData.LevelIndex - 1];
			GameData.LevelStars [GameData.LevelIndex - 1] = GetStar;
		}

		// Clears the old digits so that a repeat call doesn't stack new number sprites on top of
		// them.
		ClearChildObject (_CashNUM);
		ClearChildObject (_LevelNUM);
		ClearChildObject (_PowerNUM);
		ClearChildObject (_ScoreNUM);

		// The badges start hidden and are shown again further down only when their counts are
		// above zero.
		B_Achieve.transform.GetChild (0).gameObject.SetActive (false);
		B_Menu.transform.GetChild (0).gameObject.SetActive (false);

		// One upgrade material per five stars held, truncated: 14 stars give 2.
		GameData.UpgradeMatCount = (int)(GameData.HaveStar / 5.0f);


		TotalScore = score;
		gameObject.SetActive (true);
		_LevelIMG.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_closing, "closing_level_"+GameData.LangFileName);
		GameObject _lvNum = GameData.NumberSprite (GameData.S_N_level_num, GameData.LevelIndex.ToString ());
		_lvNum.transform.SetParent (_LevelNUM.transform);
		_lvNum.GetComponent<RectTransform > ().localScale = new Vector3 (1f, 1f, 1f);
		_lvNum.GetComponent<RectTransform > ().localPosition = Vector3.zero;
		if (starcount > 0) {
			GetComponent<AudioSource> ().enabled = GameData.SoundFlag;
			GetComponent<Animator> ().enabled = true;
			// Starts one StarSound per star by name, at 0 s, 0.3 s and 0.6 s for three stars.
			for (int i = 0; i < starcount; i++) {
				StartCoroutine ("StarSound", i);
			}

			_CompleteLost.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_closing, "complete_"+GameData.LangFileName);

			int power = 0;
			int cash = 0;
			// Reward table: 3 stars give 2 power and 2 cash, 2 stars give 1 of each, and 1 star
			// gives none.
			if (starcount == 3) {
				power = 2;
				cash = 2;
			} else if (starcount == 2) {
				power = 1;
				cash = 1;
			} else if (starcount == 1) {
				power = 0;
				cash = 0;
			}
			// Plays the Animator state named after the count, for example "Star_2".
			GetComponent<Animator> ().Play ("Star_" + starcount.ToString ());

			GameObject _power = GameData.NumberSprite (GameData.S_N_closing_rewards, power.ToString ());
			_power.transform.SetParent (_PowerNUM.transform);
			_power.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
			_power.GetComponent<RectTransform> ().localPosition = Vector3.zero;

			GameObject _cash = GameData.NumberSprite (GameData.S_N_closing_rewards, cash.ToString ());
			_cash.transform.SetParent (_CashNUM.transform);
			_cash.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
			_cash.GetComponent<RectTransform> ().localPosition = Vector3.zero;

			GameData.CashCount += cash;
			GameData.PowerCount += power;
			// Caps power at 24: holding 23 and earning 2 leaves 24.
			if (GameData.PowerCount > 24) {
				GameData.PowerCount = 24;
			}
			// Only wins reach this point, so newly unlocked noodles, guests and drinks add to
			// AchievementCount only after a win.
			AchievementCount ();

			Invoke ("Tutorial", 1f);
		} else {
			GetComponent<AudioSource> ().enabled = GameData.SoundFlag;
			GetComponent<AudioSource> ().clip = (AudioClip)Resources.Load ("sound/shi_bai");
			GetComponent<AudioSource> ().Play();
			_CompleteLost.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_closing, "you_lost_"+GameData.LangFileName);

			GameObject _power = GameData.NumberSprite (GameData.S_N_closing_rewards, "0");
			_power.transform.SetParent (_PowerNUM.transform);
			_power.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
			_power.GetComponent<RectTransform> ().localPosition = Vector3.zero;

			GameObject _cash = GameData.NumberSprite (GameData.S_N_closing_rewards, "0");
			_cash.transform.SetParent (_CashNUM.transform);
			_cash.GetComponent<RectTransform> ().localScale = new Vector3 (1f, 1f, 1f);
			_cash.GetComponent<RectTransform> ().localPosition = Vector3.zero;
		}

		for (int i = 0; i < starcount; i++) {
			_StarIMG [i].SetActive (true);
		}
		// Text entry 0 is used for fewer than three stars, and entry 1 for three.
		if (starcount < 3) {
			Dlg_Text.text = GameData.LanguageYindao [GameData.LanguageIndex] [(int)ResIndex.ResClosing].RESCLOSING [0];
		} else if (starcount >= 3) {
			Dlg_Text.text = GameData.LanguageYindao [GameData.LanguageIndex] [(int)ResIndex.ResClosing].RESCLOSING [1];
		}

		_ScoreIMG.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_closing, "score_" + GameData.LangFileName);
		_YougetIMG.GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_closing, "reward_" + GameData.LangFileName);
		if (GameData.AchievementCount > 0) {
			B_Achieve.transform.GetChild (0).gameObject.SetActive (true);
			B_Achieve.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = GameData.AchievementCount.ToString ();
		}
		if (GameData.UpgradeMatCount > 0) {
			B_Menu.transform.GetChild (0).gameObject.SetActive (true);
			B_Menu.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = GameData.UpgradeMatCount.ToString ();
		}
		GameData.ScaleAnimation (transform.GetChild (0).gameObject, 0.5f, 0.6f, 1.0f);

		// Starts one TotalScoreAnim per point. A score of 0 starts none, so the cleared score area
		// stays empty.
		for (int i = 1; i <= TotalScore; i++) {
			StartCoroutine ("TotalScoreAnim",i);
		}
		// This runs on wins and losses alike, so the score is always added to CoinCount before the
		// save.
		GameData.CoinCount += TotalScore;
		GameSave ();
	}

	/// <summary>
	/// The two checks are independent. If both match, the second sets TutName to "NewItem1" and
	/// calls InitTutorialPanel again right after the Achievement setup.
	/// </summary>
	void Tutorial(){
		if (GameData.TutorialFlag ("Achievement") == false && GameData.AchievementCount > 0) {
			TutorialPan.SetActive (true);
			TutorialPan.GetComponent<TutorialController> ().TutName = "Achievement";
			TutorialPan.GetComponent<TutorialController> ().TUTBUTTON = this.gameObject;
			TutorialPan.GetComponent<TutorialController> ().METHODBTNSCRIPT = null;
			TutorialPan.GetComponent<TutorialController> ().InitTutorialPanel ();
		}

		if (GameData.LastLevelIndex >= 16) {
			if (GameData.TutorialFlag ("NewItem1") == false) {
				TutorialPan.SetActive (true);
				TutorialPan.GetComponent<TutorialController> ().TutName = "NewItem1";
				TutorialPan.GetComponent<TutorialController> ().TUTBUTTON = this.gameObject;
				TutorialPan.GetComponent<TutorialController> ().METHODBTNSCRIPT = null;
				TutorialPan.GetComponent<TutorialController> ().InitTutorialPanel ();
			}
		}
	}

	IEnumerator StarSound(int index){
		// Delay of 0.3 s per index. Every star shares the same AudioSource, so each Play restarts
		// the clip.
		yield return new WaitForSeconds (0.3f * index);
		GetComponent<AudioSource> ().clip = (AudioClip)Resources.Load ("sound/jin_bi_gun_dong");
		GetComponent<AudioSource> ().Play();
	}

	/// <summary>
	/// Takes the first entry of this level's noodle list as a 1-based id. The name is looked up in
	/// language table 0 whatever the current language is. When NewNoodleView returns false, the
	/// noodle is recorded and flagged at id − 1 and counted once, and the guest and drink counts
	/// are then added.
	/// </summary>
	private void AchievementCount(){
		int GetNoddleView0 = GameData.LevelNoodleviewList [GameData.LevelIndex - 1] [0];

		if (!GameData.NewNoodleView (GameData.LanguageYindao [0] [(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME [GetNoddleView0])) {
			GameData.UpgradeRamen.Add (GameData.LanguageYindao [0] [(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME [GetNoddleView0]);
			GameData.AchievementCount += 1;
			GameData.UpgradeRamenFlag [GetNoddleView0 - 1] = true;
		}
		GameData.AchievementCount += GuestViewInGame () + DrinkViewInGame ();
	}

	/// <summary>
	/// Maps a number to its bracket: up to 12 gives 1, 13 to 26 gives 2, and so on up to 69 to 82,
	/// which gives 6. Anything above 82 gives 0; for example, 30 gives 3.
	/// </summary>
	private int RamenIMGNum(int number){

		List<int> down = new List<int>();
		down.Add(12);
		down.Add(26);
		down.Add(40);
		down.Add(54);
		down.Add(68);
		down.Add(82);
		List<int> down2;
		down2 = down;

		for (int i = 0; i < down2.Count; i++) {
			if (number <= down2 [i]) {
				
				return i + 1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Kitchen upgrade levels are 1-based and offset into DrinkList at 0 for tea, 5 for beer and 10
	/// for wine; beer level 2 reads DrinkList[6]. Tea needs LastLevelIndex of at least 3, while
	/// beer and wine use m_needLevel. Returns how many drinks were newly flagged.
	/// </summary>
	private int DrinkViewInGame(){
		int drinkup = 0;
		//view
		int GetDrinkWine;
		int GetDrinkBeer;
		int GetDrinkTea;
			GetDrinkWine = GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkWine];
			GetDrinkBeer = GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkBeer];
			GetDrinkTea = GameData.KitchenUpgrade [(int)KITCHENUPGRADE.DrinkTea];


		if (GetDrinkTea > 0) {
			if (GameData.LastLevelIndex >= 3) {
				bool GetDrinkViewFlag = GameData.NewDrinkView (GameData.DrinkList [GetDrinkTea - 1].m_Name);
				if (GetDrinkViewFlag == false) {
					GameData.UpgradeDrink [GetDrinkTea - 1] = GameData.DrinkList [GetDrinkTea - 1].m_Name;
					GameData.UpgradeDrinkFlag [GetDrinkTea - 1] = true;
					drinkup += 1;
				}
			}
		}
		if (GetDrinkBeer > 0) {
			if (GameData.LastLevelIndex >= GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkBeer] [GetDrinkBeer].m_needLevel) {
				bool GetDrinkViewFlag = GameData.NewDrinkView (GameData.DrinkList [5 + GetDrinkBeer - 1].m_Name);
				if (GetDrinkViewFlag == false) {
					GameData.UpgradeDrink [5 + GetDrinkBeer - 1] = GameData.DrinkList [5 + GetDrinkBeer - 1].m_Name;
					GameData.UpgradeDrinkFlag [5 + GetDrinkBeer - 1] = true;
					drinkup += 1;
				}
			}
		}
		if (GetDrinkWine > 0) {
			if (GameData.LastLevelIndex >= GameData.KitUpgradeList[(int)KITCHENUPGRADE.DrinkWine] [GetDrinkWine].m_needLevel) {
				bool GetDrinkViewFlag = GameData.NewDrinkView (GameData.DrinkList [10 + GetDrinkWine - 1].m_Name);
				if (GetDrinkViewFlag == false) {
					GameData.UpgradeDrink [10 + GetDrinkWine - 1] = GameData.DrinkList [10 + GetDrinkWine - 1].m_Name;
					GameData.UpgradeDrinkFlag [10 + GetDrinkWine - 1] = true;
					drinkup += 1;
				}
			}
		}
		return drinkup;
	}

	private int GuestViewInGame(){
		int guestup = 0;
		int GuestNum = GameData.GuestList.Count;
		//view
		for (int i = 0; i < GuestNum; i++) {
			// Only guests whose AppearLevel is strictly below LastLevelIndex qualify. Their flag
			// is set on every call.
			if (GameData.GuestList [i].AppearLevel < GameData.LastLevelIndex) {
				GameData.UpgradeCustomerFlag[i] = true;
				int upNum = GameData.UpgradeCustomer.Count;
				bool isinside = true;
				for (int j = 0; j < upNum; j++) {
					// UpgradeCustomer holds 1-based guest ids, so an id is added and counted only
					// once.
					if (GameData.UpgradeCustomer [j] == i + 1) {
						isinside = false;
						break;
					}
				}
				if (isinside) {
					GameData.UpgradeCustomer.Add (i + 1);
					guestup += 1;
				}
			}
		}
		return guestup;
	}


	//成绩
	private void OnAchievementBtnClick(){
		// Exactly one of the two panel flags is set to true before LevelScene loads.
		GameData.AchievementPanelFlag = true;
		GameData.MaterialPanelFlag = false;
		GameSave ();
		Application.LoadLevel ("LevelScene");
	}
	//菜单
	private void OnMenuBtnClick(){
		SDKManager.GetInstance ().AdShowRequest_Unity (2 ,2, string.Empty );
		GameData.MaterialPanelFlag = true;
		GameData.AchievementPanelFlag = false;
		GameSave ();
		Application.LoadLevel ("LevelScene");
	}
	//重玩
	private void OnReplayBtnClick(){
		SDKManager.GetInstance ().AdShowRequest_Unity (2 ,2, string.Empty );
		GameSave ();
		Application.LoadLevel ("GameScene");
	}
	//下一关
	private void OnNextLevelBtnClick(){
		SDKManager.GetInstance ().AdShowRequest_Unity (2 ,2, string.Empty );
		// Moves to the next level index before loading LevelScene, without saving here.
		GameData.LevelIndex++;
		Application.LoadLevel ("LevelScene");
	}

	private void GameSave(){
		// Builds a new GameSaveController for each save.
		GameSaveController save = new GameSaveController ();
		save.GameDataSave ();
	}
}
