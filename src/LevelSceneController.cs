/*
 * Drives the level-select map: on start it builds 180 level buttons from GameData, scrolls the map
 * to the last unlocked level, places the star-gate lock panel and wires the side buttons to the
 * upgrade panel. Update refreshes the cash, coin, energy and star counters every frame and
 * regenerates one energy point every five minutes while energy is below 24. Clicking an unlocked
 * level opens the start panel for that level, and its play button spends 3 energy, saves and loads
 * the game scene one second later. All progress state is read from and written to GameData, and
 * GameDataSave persists it after the lock flag or energy changes. Tutorial runs once from Start
 * for the level buttons and again after the start panel opens, for its play button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

public class LevelSceneController : MonoBehaviour,IDragHandler, IEndDragHandler
{
  	public GameObject LevelBtnParent;
	public GameObject Scrollect;
	public GameObject UpgradePanel;
	public GameObject TopCoinPanel;
	public GameObject TotalStarView;
	public GameObject StartLevelPanel;
	public GameObject PowerTimePanel;
	public GameObject ScrollLockPan;
	public GameObject LockExplainPan;
	public GameObject TutorialPanel;
	//resourse
	Sprite[] LvNumSprite;
	//local data
	GameObject B_Achievement, B_Material, B_Kitchen, B_Setting,B_Moregame,B_Freegame;
	/// <summary>
	/// Filled in level order by ViewLevelButton; ScrollectView and Tutorial look buttons up here by
	/// zero-based level index.
	/// </summary>
	GameObject[] LevelBtn = new GameObject[180];
	/// <summary>
	/// Number of level buttons built; it matches the length of LevelBtn and must not exceed it or
	/// the entries of LevelStars and LevelBtnPos.
	/// </summary>
	int m_Levelindex = 0xB4;
	TimeSpan LeftPowertime;
	/// <summary>
	/// Stays null until the start panel has been opened; Tutorial uses null to mean the map-level
	/// step and non-null to mean the play-button step.
	/// </summary>
	GameObject TutBtnObject;

	/// <summary>
	/// The order matters: the side buttons must be found before InitDlgWithLanguage and
	/// SetButtonMethod use them, and the level buttons must exist before ScrollectView and Tutorial
	/// index into LevelBtn.
	/// </summary>
	void Start() {
        GetComponent<AudioSource>().enabled = GameData.MusicFlag;
        GetComponent<AudioSource>().Play();
		LockExplainPan.SetActive (false);
		ScrollLockPan.SetActive (false);

		//图片读取
		LvNumSprite = Resources.LoadAll<Sprite>("numFont/level_num_0");

		B_Achievement = transform.Find("AchievementBtn").gameObject;
		B_Material = transform.Find("MaterialUpgradeBtn").gameObject;
		B_Setting = transform.Find("SettingBtn").gameObject;
		B_Freegame = transform.Find("FreeBtn").gameObject;
		B_Kitchen = transform.Find("KitchenUpgradeBtn").gameObject;
		B_Moregame = transform.Find("MoregameBtn").gameObject;
		TotalStarView = transform.Find("TotalStarView").gameObject;
		
		UpgradePanel.SetActive(false);
		StartLevelPanel.SetActive(false);
		PowerTimePanel.SetActive (false);
		
		InitDlgWithLanguage();
		SetButtonMethod();
		
		ViewLevelButton(LevelBtnParent);
		ViewCoinData();//放在LevelScene做视图处理
		
		ScrollectView();
		if (!GameData.TestMode) {
			LockPanView ();
		}
		
		ViewUpgradeStatues();
		Tutorial ();
		
	}

	public void OnDrag (PointerEventData eventdata){

	}

	public void OnEndDrag(PointerEventData eventData){
	}
	/// <summary>
	/// Each side button's child 0 is a badge shown only for a positive count, with the count
	/// written into the badge's own first child.
	/// </summary>
	public void ViewUpgradeStatues(){
		if (GameData.AchievementCount <= 0) {
			B_Achievement.transform.GetChild(0).gameObject.SetActive (false);	
		}else{
			B_Achievement.transform.GetChild(0).gameObject.SetActive (true);
			B_Achievement.transform.GetChild(0).GetChild(0).GetComponent<Text> ().text = GameData.AchievementCount.ToString ();
		}
		if (GameData.UpgradeMatCount <= 0) {
			B_Material.transform.GetChild(0).gameObject.SetActive (false);	
		}else{
			B_Material.transform.GetChild(0).gameObject.SetActive (true);
			B_Material.transform.GetChild(0).GetChild(0).GetComponent<Text> ().text = GameData.UpgradeMatCount.ToString ();
		}
		// One-shot request: the flag is cleared before the achievement panel is opened, with the
		// same settings as the Achievement button, so it opens only once per request.
		if (GameData.AchievementPanelFlag) {
			GameData.AchievementPanelFlag = false;
			ButtonScript script = new ButtonScript();
			script.Parent = gameObject;
			script.FunctionName = "OnButtonClick";

			script.ButtonType = 6;
			script.ButtonName = "Achievement";
			OnButtonClick(script);
		}
	}
	/// <summary>
	/// Counters are redrawn every frame, and Escape goes back to the menu scene.
	/// </summary>
	void Update(){
		ViewCoinData();
		if (Input.GetKey(KeyCode.Escape)) {
            Application.LoadLevel("MenuScene");
		}
		
		// Energy regenerates only below the cap of 24; LeftPowertime is five minutes minus the
		// time since PowerTime. For example, with PowerTime 3m20s ago the panel shows 1 and 40
		// joined by a colon, and once five minutes have passed one point is added and the timer
		// restarts from now.
		if (GameData.PowerCount < 24) {
			PowerTimePanel.SetActive(true);
			LeftPowertime = new TimeSpan(0, 5, 0) - DateTime.Now.Subtract(GameData.PowerTime);
			// More than five minutes left means PowerTime lies in the future, so the timer
			// restarts from now.
			if(LeftPowertime.TotalMinutes > 5){
				GameData.PowerTime = DateTime.Now;
			}
			if(LeftPowertime <= new TimeSpan(0, 0, 0)){
				GameData.PowerCount ++;
				GameData.PowerTime = DateTime.Now;
				ViewCoinData();
			}else{
				string str = GameData.NumberToString(LeftPowertime.Minutes) + ":" + GameData.NumberToString(LeftPowertime.Seconds);
				PowerTimeView(str);
			}
		}else if(GameData.PowerCount >= 24){
			PowerTimePanel.SetActive(false);
		}
	}
	/// <summary>
	/// Rebuilds the countdown digits under Time_num; this does nothing while the panel is hidden.
	/// </summary>
	private void PowerTimeView(string timestr){
		if (PowerTimePanel.activeSelf == false) {
			return;
		}
		// The count is taken once before the loop because DestroyImmediate shrinks childCount at
		// once, which is also why child 0 is removed on every pass.
		int timechild = PowerTimePanel.transform.Find("Time_num").childCount;
		for(int i = 0; i < timechild;i ++){
			DestroyImmediate(PowerTimePanel.transform.Find("Time_num").GetChild(0).gameObject);
		}
		GameObject num = GameData.NumberSprite(GameData.S_N_count_down,timestr);
		num.transform.SetParent(PowerTimePanel.transform.Find("Time_num"));
		num.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
		num.GetComponent<RectTransform>().localPosition = Vector3.zero;
	}
    /// <summary>
	/// Views the coin data.
	/// 用于于场景一样
	/// </summary>
	public void ViewCoinData(){
		// TopCoinPanel's children 0, 1 and 2 hold the cash, coin and energy counters, each with
		// its Text on its first child.
		Text Cash = TopCoinPanel.transform.GetChild(0).GetChild(0).GetComponent<Text>();
		Text Coin = TopCoinPanel.transform.GetChild(1).GetChild(0).GetComponent<Text>();
		Text Power = TopCoinPanel.transform.GetChild(2).GetChild(0).GetComponent<Text>();
		Cash.text = GameData.CashCount.ToString();
		Coin.text = GameData.CoinCount.ToString ();
		Power.text =  GameData.PowerCount.ToString() +"/24";

		TotalStarView.transform.GetChild(0).GetComponent<Text>().text = GameData.HaveStar.ToString();
	}
    
    /// <summary>
	/// Inits the D lg with language.
	/// 3D2D多语言包
	/// </summary>
	public void InitDlgWithLanguage(){
		// The free-game label sprite is chosen by the current language file name.
		B_Freegame.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_levelui,"free_" + GameData.LangFileName);
	}
	/// <summary>
	/// Sets the button method.
	/// </summary>
	private void SetButtonMethod(){
		if(B_Achievement.GetComponent<ButtonScript>() == null){
			B_Achievement.AddComponent<ButtonScript>();
		}
		ButtonScript script = B_Achievement.GetComponent<ButtonScript>();
		script.Parent = gameObject;
		script.FunctionName = "OnButtonClick";
		
		script.ButtonType = 6;
		script.ButtonName = "Achievement";

		if (B_Material.GetComponent<ButtonScript>() == null) {
			B_Material.AddComponent<ButtonScript> ();
		}
		script = B_Material.GetComponent<ButtonScript> ();
		script.Parent = gameObject;
		script.FunctionName = "OnButtonClick";
		
		script.ButtonType = 6;
		script.ButtonName = "Material";
		
		if(B_Kitchen.GetComponent<ButtonScript>() == null){
			B_Kitchen.AddComponent<ButtonScript>();
		}
		script = B_Kitchen.GetComponent<ButtonScript>();
		script.Parent = gameObject;
		script.FunctionName = "OnButtonClick";
		
		script.ButtonType = 6;
		script.ButtonName = "Kitchen";
		
		if(B_Freegame.GetComponent<ButtonScript>() == null){
			B_Freegame.AddComponent<ButtonScript>();
		}
		script = B_Freegame.GetComponent<ButtonScript>();
		script.Parent = gameObject;
		script.FunctionName = "OnButtonClick";
		
		script.ButtonType = 6;
		script.ButtonName = "Freegame";

		if(B_Setting.GetComponent<ButtonScript>() == null){
			B_Setting.AddComponent<ButtonScript>();
		}
		script = B_Setting.GetComponent<ButtonScript>();
		script.Parent = gameObject;
		script.FunctionName = "OnButtonClick";
		
		script.ButtonType = 6;
		script.ButtonName = "Setting";

		if(B_Moregame.GetComponent<ButtonScript>() == null){
			B_Moregame.AddComponent<ButtonScript>();
		}
		script = B_Moregame.GetComponent<ButtonScript>();
		script.Parent = gameObject;
		script.FunctionName = "OnButtonClick";
		
		script.ButtonType = 6;
		script.ButtonName = "Moregame";
	}
	/// <summary>
	/// Raises the button click event.
	/// </summary>
	/// <param name="_Script">_ script.</param>
	private void OnButtonClick(ButtonScript _Script){
		UpgradePanel.SetActive(true);
		int Upgradechild = UpgradePanel.transform.childCount;
		for (int i = 0; i < Upgradechild; i ++) {
			UpgradePanel.transform.GetChild(i).gameObject.SetActive(false);
		}
		UpgradePanel.GetComponent<UpgradePanelController>().ViewSelectedPanel(_Script);
	}
	/// <summary>
	/// Views the level button.
	/// </summary>
	/// <param name="m_Parent">M_Parent.</param>
	private void ViewLevelButton(GameObject m_Parent){
		GameObject Ori_LevelBtn = Resources.Load<GameObject>("Prefabs/LevelButton");
		Rect cRect = m_Parent.GetComponent<RectTransform>().rect;
		for (int i=0; i < m_Levelindex; i ++) {
			int starnums = GameData.LevelStars[i];
			GameObject go = GameObject.Instantiate(Ori_LevelBtn);
			go.transform.SetParent(m_Parent.transform);
			//重置按钮状态
			go.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_levelbtn,"levelBtn_"+ starnums.ToString());
			go.GetComponent<Image>().SetNativeSize();
			go.GetComponent<RectTransform>().localPosition = new Vector3(GameData.LevelBtnPos[i].x-cRect.width/2.0f,GameData.LevelBtnPos[i].y-cRect.height/2,0.0f);
			go.GetComponent<RectTransform>().localScale = new Vector3(1.0f,1.0f,1.0f);
			go.name = "LevelBtn_" + (i+1).ToString();
			go.GetComponent<Button>().enabled = true;
			go.GetComponent<ButtonScript>().enabled = true;
			if(GameData.TestMode){
				go.GetComponent<Button>().enabled = true;
				go.GetComponent<ButtonScript>().enabled = true;
				ButtonScript script = go.GetComponent<ButtonScript>();
				script.Parent = gameObject;
				script.FunctionName = "LevelBtnClick";
				script.LevelIndex = i+1;
				script.ButtonType = 7;
			}
			// i is zero-based, so levels 1 to LastLevelIndex are unlocked: they get the click
			// handler and a number sprite.
			if (i < GameData.LastLevelIndex){
				//解锁按钮并添加事件
				go.GetComponent<Button>().enabled = true;
				go.GetComponent<ButtonScript>().enabled = true;
				ButtonScript script = go.GetComponent<ButtonScript>();
				script.Parent = gameObject;
				script.FunctionName = "LevelBtnClick";
				script.LevelIndex = i+1;
				script.ButtonType = 7;
				//显示关卡数字
				GameObject num = GameData.NumberSprite(GameData.S_N_level_num,(i+1).ToString());
				num.transform.SetParent(go.transform);
				num.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
				num.GetComponent<RectTransform>().localPosition = new Vector3(0.0f, -5.0f, 0.0f);

				// Only the current level, while it still has no stars, gets the pulsing
				// background.
				if(starnums == 0 && i+1 == GameData.LastLevelIndex){
					//当前关添加背景按钮
					GameObject bg = new GameObject();
					bg.AddComponent<RectTransform>();
					bg.AddComponent<Image>();
					bg.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_levelbtn,"levelBtn_");
					bg.GetComponent<Image>().SetNativeSize();
					bg.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
					bg.transform.SetParent(m_Parent.transform);
					// The background was just added last, after the button; taking the button's
					// sibling index puts it right before the button.
					bg.transform.SetSiblingIndex(go.transform.GetSiblingIndex());
					bg.GetComponent<RectTransform>().localPosition = new Vector3(GameData.LevelBtnPos[i].x-cRect.width/2.0f,GameData.LevelBtnPos[i].y-cRect.height/2,0.0f);
					AddLevelBtnBgAnim(bg);
				}
			}
			LevelBtn[i] = go;
		}
		print ("  LevelBtn[i]"+ LevelBtn.Length); 
	}
	/// <summary>
	/// Scrollects the view.
	/// </summary>
	private void ScrollectView(){
		Vector2 ScrollSize = Scrollect.GetComponent<RectTransform>().sizeDelta;
		//初始化位置
		Vector3 BtnPos = LevelBtn[GameData.LastLevelIndex-1].GetComponent<RectTransform>().localPosition;
		Scrollect.GetComponent<RectTransform>().localPosition = boundreturnPos(ScrollSize,GameData.Can_Size,BtnPos);
		
	}
	/// <summary>
	/// Negates the button position so that the button lands at the centre, zeroes x and clamps y to
	/// the range between miny and maxy. With Size.y 3000 and canSize.y 1280 the range is -860 to
	/// 860, so a button at y -1000 gives 860.
	/// </summary>
	Vector3 boundreturnPos(Vector2 Size,Vector2 canSize,Vector3 pos)
	{
		Vector3 m_pos = -pos;
		float miny = canSize.y/2-Size.y/2;
		float maxy = Size.y/2-canSize.y/2;
		m_pos.x = 0.0f;
		if(m_pos.y > maxy)
		{
			m_pos.y = maxy;
		}else if (m_pos.y < miny)
		{
			m_pos.y = miny;
		}
		return m_pos;
	}

	private void AddLevelBtnBgAnim(GameObject _btn){
		if (_btn.GetComponent<Animator>() == null) {
			_btn.AddComponent<Animator>();
		}
		_btn.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/LevelBtnBg");
		_btn.GetComponent<Animator>().Play("LevelBtnBgScale");
	}
	/// <summary>
	/// Reached through the ButtonScript set up in ViewLevelButton; the chosen level is stored in
	/// GameData.LevelIndex, which the start panel and the game scene read.
	/// </summary>
	void LevelBtnClick(ButtonScript btnScript){
		SDKManager.GetInstance ().AdShowRequest_Unity (2, 2, string.Empty);
    	GameData.LevelIndex = btnScript.LevelIndex;
		InitStartLevelPanel();
	}
	void InitStartLevelPanel(){
		GameObject content = StartLevelPanel.transform.GetChild(0).gameObject;
		StartLevelPanel.SetActive(true);
		content.transform.Find("Level_").GetComponent<Image> ().sprite = GameData.SpriteIndex(GameData.S_checked,"play_level_" + GameData.LangFileName);
		content.transform.Find("Next_target").GetComponent<Text> ().text = GameData.LanguageYindao [GameData.LanguageIndex][(int)ResIndex.ResChecked].RESCHECK;
		content.transform.Find ("StartBtn").Find ("start_IMG").GetComponent<Image> ().sprite = GameData.SpriteIndex (GameData.S_checked, "play_play_" + GameData.LangFileName);
        // Shows as many of the three star images as the level has stars: with 2 stars,
        // GetStarIMG_1 and GetStarIMG_2 are visible.
        for (int i=0; i < 3; ++i) {
			GameObject go = content.transform.Find("GetStarIMG_" + (i+1).ToString()).gameObject;
			go.SetActive(false);
			if (i < GameData.LevelStars[GameData.LevelIndex-1])
				go.SetActive(true);
		}
        // The shown target is about a third of the level's score number, plus one and truncated:
        // 1000 gives 327.
        int score = (int)(0.3263f * GameData.LevelScoreNumber[GameData.LevelIndex-1]+1);
        content.transform.Find("Next_target_score").GetComponent<Text>().text = score.ToString();
        //关卡Level号显示
        GameObject num = GameData.NumberSprite(LvNumSprite,GameData.LevelIndex.ToString());
        for(int i = 0; i < content.transform.Find("Level_num").childCount; i++)
        {
            DestroyImmediate(content.transform.Find("Level_num").GetChild(0).gameObject);
        }
        // The holder takes the digit sprite's size, and its own image is made fully transparent so
        // only the digits show.
        content.transform.Find("Level_num").GetComponent<RectTransform>().sizeDelta = num.GetComponent<RectTransform>().sizeDelta;
        content.transform.Find("Level_num").GetComponent<Image>().color = new Color(1.0f,1.0f,1.0f,0.0f);
        num.transform.SetParent(content.transform.Find("Level_num"));
        num.GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
		num.GetComponent<RectTransform>().localPosition = Vector3.zero;
		
		GameObject Close = content.transform.Find("CloseBtn").gameObject;
		if (Close.GetComponent<ButtonScript> () == null) {
			Close.AddComponent<ButtonScript> ();
		}
		ButtonScript script = Close.GetComponent<ButtonScript> ();
		script.Parent = gameObject;
		script.FunctionName = "CloseBtnClick";
		
		GameObject Play = content.transform.Find("StartBtn").gameObject;
		if (Play.GetComponent<ButtonScript> () == null) {
			Play.AddComponent<ButtonScript> ();
		}
		script = Play.GetComponent<ButtonScript> ();
		script.Parent = gameObject;
		script.FunctionName = "PlayBtnClick";
		//碗格
		Transform Content = content.transform.Find("View_RamenPanel").Find("Ramen_Content").GetChild(0);
		int childcount = Content.childCount;
		for(int i = 0; i < childcount;i ++){
			DestroyImmediate(Content.GetChild(0).gameObject);
		}
		//读取数据方便布局
		childcount = GameData.LevelNoodleviewList[GameData.LevelIndex -1].Length;
		// Each bowl is given 110 units of width, with at least 500: 3 entries give 500 and 6 give
		// 660. Zero entries are counted here even though no bowl is created for them.
		float sizex = 110*childcount;
		if (sizex <= 500.0f) {
			sizex = 500.0f;
		}
		Content.GetComponent<RectTransform>().sizeDelta = new Vector2(sizex, 130.0f);
		GameObject RamenPre = Resources.Load ("Prefabs/LevelRamen")as GameObject;
		for (int j = 0; j < childcount; j++) {
			int ramenrarity = GameData.LevelNoodleviewList[GameData.LevelIndex -1][j];
			if(ramenrarity == 0) continue;
			string RamenName = "Image/Addresources/public_ramen/rslm"+ GameData.RamenIMGNum(ramenrarity).ToString() + "_10" + GameData.NumberToString(ramenrarity);
            //显示备选碗
			GameObject go = GameObject.Instantiate(RamenPre);
			go.transform.SetParent (Content);
            go.GetComponent<Image>().sprite = Resources.Load<Sprite>(RamenName);
			go.GetComponent<RectTransform> ().localScale = new Vector3 (1.0f, 1.0f, 1.0f);
            // The bowl's child 0 is hidden when NewNoodleView returns true for the bowl's name
            // from language table 0.
            if (GameData.NewNoodleView(GameData.LanguageYindao[0][(int)ResIndex.ResTasksRamen].RESTASKSRAMENNAME[ramenrarity]))
				go.transform.GetChild (0).gameObject.SetActive (false);
		}

		GameData.ScaleAnimation (StartLevelPanel.transform.GetChild (0).gameObject, 0.3f, 0.6f, 1.0f);
		if(TopCoinPanel.GetComponent<Animator>() == null){
			TopCoinPanel.AddComponent<Animator>();
		}
		TopCoinPanel.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Anim/TopCoinPanel");
		TopCoinPanel.GetComponent<Animator>().Play("TopPanelMoveAnim");
		// The animator is removed after one second, so each opening of the panel adds it again and
		// replays the slide.
		Destroy(TopCoinPanel.GetComponent<Animator>(),1.0f);

		// The play button becomes the tutorial target, and Tutorial runs 0.6 seconds later.
		TutBtnObject = Play;
		Invoke ("Tutorial", 0.6f);
	}
	/// <summary>
	/// From Start nothing shows once FirstBtn is flagged; otherwise the step is Welcome until that
	/// flag is set, then FirstBtn, both on the first level button. After the start panel opens,
	/// LevelStartBtn shows only when FirstBtn is flagged and LevelStartBtn is not.
	/// </summary>
	void Tutorial(){
		TutorialController tut = TutorialPanel.GetComponent<TutorialController>();
		if (TutBtnObject == null) {
			if (GameData.TutorialFlag("FirstBtn")) return;
			TutorialPanel.SetActive(true);
			tut.TutName = GameData.TutorialFlag("Welcome") ? "FirstBtn" : "Welcome";
			tut.TUTBUTTON = LevelBtn[0];
			tut.METHODBTNSCRIPT = LevelBtn[0].GetComponent<ButtonScript>();
		} else {
			if (!GameData.TutorialFlag("FirstBtn") || GameData.TutorialFlag("LevelStartBtn")) return;
			TutorialPanel.SetActive(true);
			tut.TutName = "LevelStartBtn";
			tut.TUTBUTTON = TutBtnObject;
			tut.METHODBTNSCRIPT = TutBtnObject.GetComponent<ButtonScript>();
		}
		tut.InitTutorialPanel();
	}
	void CloseBtnClick(){
		StartLevelPanel.SetActive(false);
	}
	/// <summary>
	/// Plays the popup complete.
	/// </summary>
	void PlayBtnClick(){
		// A level costs 3 energy; with fewer, or with the round already on its way, the click
		// does nothing.
		if (GameData.PowerCount < 3 || IsInvoking ("NextScene")) {
			return;
		}
		// At the cap Update leaves PowerTime untouched, so it is reset here; otherwise an old time
		// would grant the first regenerated point at once. For example, 24 energy becomes 21 with
		// a fresh five-minute timer.
		if (GameData.PowerCount >= 24) {
			GameData.PowerTime = DateTime.Now;
		}
		GameData.PowerCount -= 3;
			// A short-lived sprite moves from (161,495) to (37,-95) inside the start panel over
			// 0.6 seconds to show the energy being spent.
			GameObject PowerObject = new GameObject();
			PowerObject.AddComponent<RectTransform>();
			PowerObject.AddComponent<Image>();
			PowerObject.name = "PowerObject";
			PowerObject.transform.SetParent(StartLevelPanel.transform);
			PowerObject.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_public1,"closing_sd");
			PowerObject.GetComponent<Image>().SetNativeSize();
			PowerObject.GetComponent<RectTransform>().localPosition = new Vector3(161.0f,495.0f,0.0f);
			PowerObject.GetComponent<RectTransform>().localScale = new Vector3(0.9f,0.9f,0.9f);
			GameData.MoveAnimation(PowerObject,0.6f,new Vector3(161.0f,495.0f,0.0f),new Vector3(37.0f,-95.0f,0.0f));
			ViewCoinData();
			// The deducted energy is saved before the scene changes one second later.
			GameDataSave ();
			
			//转到GameScene
			Invoke("NextScene",1.0f);
	}

	/// <summary>
	/// Gates sit every 15 levels starting at 30: LastLevelIndex 30 or less gives gate 30, 31 to 45
	/// give 45, and 46 to 60 give 60.
	/// </summary>
	void LockPanView(){
		int TotalMax = 0;
		int[] starMax = {60,90,140,190,220,255,290,330,365,405};
		if (GameData.LastLevelIndex <= 30) {//最后关卡
			TotalMax = 0;
		}else{
			TotalMax = (GameData.LastLevelIndex - 30 - 1)/15 + 1;
		}

		int lockLevelIndex =30 + 15 * TotalMax;
		// LockClickFlag is set only when the player sits just past a gate (31, 46, ...) and has
		// the stars of that passed gate, starMax[TotalMax - 1]; it is cleared whenever the player
		// is not just past a gate.
		if (TotalMax > 0 && GameData.LastLevelIndex == lockLevelIndex - 14) {
			// starMax has ten entries, so TotalMax must stay below 11, which holds while
			// LastLevelIndex is at most 180.
			if (GameData.TotalStarCount >= starMax[TotalMax - 1]) {
				GameData.LockClickFlag = true;

			}
		}else{
			GameData.LockClickFlag = false;
		}
		// Saved before the early return, so the flag change persists even when no lock panel is
		// shown.
		GameDataSave ();		
		// From gate 165 onward (LastLevelIndex 151 and above) no lock panel is placed.
		if (lockLevelIndex >= 0xA5) {
			return;
		}
		Rect cRect = LevelBtnParent.GetComponent<RectTransform>().rect;
		// The panel goes at the gate level's button height, shifted like the buttons and raised by
		// the canvas height.
		Vector3 vec3 = new Vector3(0.0f,GameData.LevelBtnPos[lockLevelIndex - 1].y - cRect.height/2 + GameData.Can_Size.y,0.0f);
		ScrollLockPan.transform.localPosition = vec3;
		ScrollLockPan.SetActive (true);
		InitLockExplainPan (TotalMax);
		AddCloudAnim (ScrollLockPan.transform.GetChild (0).gameObject);
	}
	
	/// <summary>
	/// With LockClickFlag set, the congratulation image and message 0 are shown; otherwise the
	/// so-easy image and message index+1, where index is the gate number TotalMax. The panel is
	/// hidden again at the end, and OnLockCloudBtnClick shows it later.
	/// </summary>
	void InitLockExplainPan(int index){
		LockExplainPan.SetActive(true);
		GameObject m_SoEasy = LockExplainPan.transform.GetChild(0).Find("SoEasy").gameObject;
		Text Explain = LockExplainPan.transform.GetChild(0).Find("Explain").gameObject.GetComponent<Text>();
		GameObject m_OkBtn = LockExplainPan.transform.GetChild(0).Find("OkBtn").gameObject;
		m_OkBtn.transform.GetChild(0).GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_lockpoup,"lock_ok_"+GameData.LangFileName);
		
		if(GameData.LockClickFlag){
			m_SoEasy.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_lockpoup,"congratulations_" + GameData.LangFileName);
			Explain.text = GameData.LanguageYindao [GameData.LanguageIndex][(int)ResIndex.ResLock].RESLOCKNAME [0];
		}else{
			m_SoEasy.GetComponent<Image>().sprite = GameData.SpriteIndex(GameData.S_lockpoup,"so_easy_" + GameData.LangFileName);
			Explain.text = GameData.LanguageYindao[GameData.LanguageIndex][(int)ResIndex.ResLock].RESLOCKNAME[index+1];
		}
		if (m_OkBtn.GetComponent<ButtonScript>() == null) {
			m_OkBtn.AddComponent<ButtonScript>();
		}
		m_OkBtn.GetComponent<ButtonScript>().Parent = gameObject;
		m_OkBtn.GetComponent<ButtonScript>().FunctionName = "SoEasyOkBtnClick";
		LockExplainPan.SetActive(false);
	}
	
	//解锁提示
	void OnLockCloudBtnClick(){
		LockExplainPan.SetActive(true);
		GameData.ScaleAnimation(LockExplainPan.transform.GetChild(0).gameObject,0.4f,0.6f,1.0f);
	}
	
	/// <summary>
	/// 关卡explain确定按钮
	/// </summary>
	void SoEasyOkBtnClick(){
		LockExplainPan.SetActive(false);
		if (GameData.LockClickFlag) {
			GameData.LockClickFlag = false;
		}
	}	
	/// <summary>
	/// Offsets the cloud by one random amount from -15 to 15 on both axes, then tweens it a further
	/// 10 to 20 units on both axes over half of a 3 to 5 second duration, with Loop style. For
	/// example, from (0,0) with 5 and 12 it starts at (5,5) and heads for (17,17).
	/// </summary>
	void AddCloudAnim(GameObject m_cloud)
	{
		Vector3 vec = m_cloud.transform.localPosition;
		float m_Duration = UnityEngine.Random.Range(3.0f,5.0f);
		float m_randow = UnityEngine.Random.Range(-15.0f,15.0f);
		float m_randowAddition = UnityEngine.Random.Range(10.0f,20.0f);
		if (m_cloud.GetComponent<TweenPosition>() == null) {
			m_cloud.AddComponent<TweenPosition>();
		}
		m_cloud.transform.localPosition = new Vector3(vec.x + m_randow,vec.y + m_randow,vec.z);
		TweenPosition.Begin(m_cloud,m_Duration/2,new Vector3(vec.x + m_randow + m_randowAddition,vec.y + m_randow + m_randowAddition,vec.z)).method = UITweener.Method.EaseIn;
		
		m_cloud.GetComponent<TweenPosition>().PlayForward();
		m_cloud.GetComponent<TweenPosition>().style = UITweener.Style.Loop;
		m_cloud.GetComponent<TweenPosition>().PlayReverse();
		m_cloud.GetComponent<TweenPosition>().style = UITweener.Style.Loop;
	}
	
	
	void NextScene() {
        Application.LoadLevel("GameScene");
	}
	/// <summary>
	/// Creates a new GameSaveController for each save.
	/// </summary>
	void GameDataSave(){
		GameSaveController m_controller = new GameSaveController ();
        m_controller.GameDataSave();
    }

}
